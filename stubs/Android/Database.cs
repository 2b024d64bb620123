// Stand-in for Android.Database and Android.Database.Sqlite over Microsoft.Data.Sqlite (not the real framework)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Android.Content;
using Microsoft.Data.Sqlite;

namespace Android.Database
{
    /// <summary>
    /// Keeps Android's SQLite API shape over Microsoft.Data.Sqlite: a query's rows are read into
    /// memory at once, and errors come as .NET exceptions rather than Android's.
    /// </summary>
    public interface ICursor : IDisposable
    {
        int Count { get; }
        bool MoveToFirst();
        bool MoveToNext();
        bool IsNull(int columnIndex);
        string GetString(int columnIndex);
        int GetInt(int columnIndex);
        long GetLong(int columnIndex);
        float GetFloat(int columnIndex);
        double GetDouble(int columnIndex);
        void Close();
    }

    // The rows of a query, read at once.
    internal class Cursor : Java.Lang.Object, ICursor
    {
        private readonly List<object[]> rows;
        private int position = -1;

        public Cursor(List<object[]> rows) { this.rows = rows; }

        public int Count => rows.Count;
        private bool MoveTo(int to) { position = Math.Min(to, Count); return position < Count; }
        public bool MoveToFirst() => MoveTo(0);
        public bool MoveToNext() => MoveTo(position + 1);
        private object Value(int i) => rows[position][i];
        public bool IsNull(int columnIndex) => Value(columnIndex) == null;
        public string GetString(int columnIndex) => Value(columnIndex) is object v ? Convert.ToString(v, CultureInfo.InvariantCulture) : null;
        public long GetLong(int columnIndex) => Value(columnIndex) is object v ? (v is string s ? (long)double.Parse(s, CultureInfo.InvariantCulture) : Convert.ToInt64(v)) : 0;
        public int GetInt(int columnIndex) => (int)GetLong(columnIndex);
        public double GetDouble(int columnIndex) => Value(columnIndex) is object v ? Convert.ToDouble(v, CultureInfo.InvariantCulture) : 0;
        public float GetFloat(int columnIndex) => (float)GetDouble(columnIndex);
        /// <summary>
        /// Close does nothing in this stub, so the rows stay readable after it, unlike Android,
        /// where reading a closed cursor throws.
        /// </summary>
        public void Close() { }
    }
}

namespace Android.Database.Sqlite
{
    // One connection shared by all threads; a transaction keeps it for its thread until it ends, as Android does.
    // Nested transactions commit only if every level was marked successful.
    public class SQLiteDatabase : Java.Lang.Object
    {
        private readonly SqliteConnection connection;
        private readonly object gate = new object();
        private SqliteTransaction transaction;
        private readonly Stack<bool> levels = new Stack<bool>();
        private bool failed;

        public interface ICursorFactory { }

        internal SQLiteDatabase(string path)
        {
            connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
            connection.Open();
        }


        public int Version
        {
            get => (int)(long)Run("PRAGMA user_version", null, c => c.ExecuteScalar());
            set => ExecSQL("PRAGMA user_version = " + value);
        }

        private T Run<T>(string sql, object[] args, Func<SqliteCommand, T> work)
        {
            lock (gate)
            {
                using var command = connection.CreateCommand();
                command.Transaction = transaction;
                var text = new StringBuilder();
                bool quoted = false;
                int n = 0;
                foreach (char ch in sql)
                {
                    if (ch == '\'') quoted = !quoted;
                    text.Append(ch);
                    if (ch == '?' && !quoted) text.Append(++n);
                }
                command.CommandText = text.ToString();
                for (int i = 0; i < (args?.Length ?? 0); i++)
                    command.Parameters.AddWithValue("?" + (i + 1), args[i] ?? DBNull.Value);
                return work(command);
            }
        }

        public void ExecSQL(string sql) => Run(sql, null, c => c.ExecuteNonQuery());

        public ICursor RawQuery(string sql, string[] selectionArgs) => Run(sql, selectionArgs, c =>
        {
            using var reader = c.ExecuteReader();
            var rows = new List<object[]>();
            while (reader.Read())
                rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? null : reader.GetValue(i)).ToArray());
            return new Cursor(rows);
        });

        public long InsertOrThrow(string table, string nullColumnHack, ContentValues values)
        {
            var keys = values.Values.Keys.ToList();
            string sql = keys.Count == 0
                ? $"INSERT INTO {table} ({nullColumnHack}) VALUES (NULL)"
                : $"INSERT INTO {table} ({string.Join(", ", keys)}) VALUES ({string.Join(", ", keys.Select(k => "?"))})";
            // A failed insert throws SqliteException here, where Android's insertOrThrow throws
            // SQLException.
            return Run(sql, keys.Select(k => values.Values[k]).ToArray(), c => { c.ExecuteNonQuery(); c.CommandText = "SELECT last_insert_rowid()"; c.Parameters.Clear(); return (long)c.ExecuteScalar(); });
        }

        private static string Where(string whereClause) => string.IsNullOrEmpty(whereClause) ? "" : " WHERE " + whereClause;

        /// <summary>
        /// Empty values build invalid SQL and give a SqliteException here; Android throws
        /// IllegalArgumentException before running anything.
        /// </summary>
        public int Update(string table, ContentValues values, string whereClause, string[] whereArgs)
        {
            var keys = values.Values.Keys.ToList();
            return Run($"UPDATE {table} SET {string.Join(", ", keys.Select(k => k + " = ?"))}{Where(whereClause)}",
                keys.Select(k => values.Values[k]).Concat(whereArgs ?? new string[0]).ToArray(), c => c.ExecuteNonQuery());
        }

        public int Delete(string table, string whereClause, string[] whereArgs) =>
            Run($"DELETE FROM {table}{Where(whereClause)}", whereArgs, c => c.ExecuteNonQuery());

        public void BeginTransaction()
        {
            Monitor.Enter(gate);
            try { if (levels.Count == 0) { transaction = connection.BeginTransaction(); failed = false; } }
            catch { Monitor.Exit(gate); throw; }
            levels.Push(false);
        }

        /// <summary>
        /// A second call at the same level is accepted here, where Android throws
        /// IllegalStateException; with no transaction this stub throws InvalidOperationException
        /// instead of Android's IllegalStateException.
        /// </summary>
        public void SetTransactionSuccessful()
        {
            lock (gate)
            {
                if (levels.Count == 0) throw new InvalidOperationException("no transaction pending");
                levels.Pop();
                levels.Push(true);
            }
        }

        public void EndTransaction()
        {
            lock (gate)
            {
                if (levels.Count == 0) throw new InvalidOperationException("no transaction pending");
                failed |= !levels.Pop();
                if (levels.Count == 0)
                {
                    if (failed) transaction.Rollback(); else transaction.Commit();
                    transaction.Dispose();
                    transaction = null;
                }
            }
            Monitor.Exit(gate);
        }

        internal void Close() { lock (gate) connection.Close(); }
    }

    // Opens the database file in the device folder and brings its schema to the helper's version (PRAGMA user_version).
    public abstract class SQLiteOpenHelper : Java.Lang.Object
    {
        private readonly string path;
        private readonly int version;
        private SQLiteDatabase database;

        /// <summary>
        /// This stub ignores the cursor factory.
        /// </summary>
        protected SQLiteOpenHelper(Context context, string name, SQLiteDatabase.ICursorFactory factory, int version)
        {
            path = System.IO.Path.Combine(context.D.Dir("databases"), name);
            this.version = version;
        }

        public SQLiteDatabase WritableDatabase => Open();

        public abstract void OnCreate(SQLiteDatabase db);
        public abstract void OnUpgrade(SQLiteDatabase db, int oldVersion, int newVersion);

        private SQLiteDatabase Open()
        {
            lock (this)
            {
                if (database != null) return database;
                var db = new SQLiteDatabase(path);
                int current = db.Version;
                // A downgrade throws InvalidOperationException here, with no OnDowngrade to
                // override; Android calls onDowngrade, whose default throws SQLiteException.
                if (current > version) throw new InvalidOperationException($"Can't downgrade database from version {current} to {version}");
                if (current < version)
                {
                    db.BeginTransaction();
                    try
                    {
                        if (current == 0) OnCreate(db); else OnUpgrade(db, current, version);
                        db.Version = version;
                        db.SetTransactionSuccessful();
                    }
                    finally { db.EndTransaction(); }
                }
                return database = db;
            }
        }

        public void Close() { lock (this) { database?.Close(); database = null; } }
    }
}
