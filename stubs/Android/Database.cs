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
    public interface ICursor : IDisposable
    {
        int Count { get; }
        int Position { get; }
        int ColumnCount { get; }
        string[] GetColumnNames();
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        bool MoveToFirst();
        bool MoveToNext();
        bool MoveToPosition(int position);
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
        private readonly string[] columns;
        private readonly List<object[]> rows;

        public Cursor(string[] columns, List<object[]> rows) { this.columns = columns; this.rows = rows; }

        public int Count => rows.Count;
        public int Position { get; private set; } = -1;
        public int ColumnCount => columns.Length;
        public string[] GetColumnNames() => columns;
        public int GetColumnIndex(string columnName) => Array.FindIndex(columns, c => string.Equals(c, columnName, StringComparison.OrdinalIgnoreCase));
        public int GetColumnIndexOrThrow(string columnName) =>
            GetColumnIndex(columnName) is int i && i >= 0 ? i : throw new ArgumentException($"column '{columnName}' does not exist");
        public bool MoveToPosition(int position) { Position = Math.Clamp(position, -1, Count); return Position >= 0 && Position < Count; }
        public bool MoveToFirst() => MoveToPosition(0);
        public bool MoveToNext() => MoveToPosition(Position + 1);
        private object Value(int i) => rows[Position][i];
        public bool IsNull(int columnIndex) => Value(columnIndex) == null;
        public string GetString(int columnIndex) => Value(columnIndex) is object v ? Convert.ToString(v, CultureInfo.InvariantCulture) : null;
        public long GetLong(int columnIndex) => Value(columnIndex) is object v ? (v is string s ? (long)double.Parse(s, CultureInfo.InvariantCulture) : Convert.ToInt64(v)) : 0;
        public int GetInt(int columnIndex) => (int)GetLong(columnIndex);
        public double GetDouble(int columnIndex) => Value(columnIndex) is object v ? Convert.ToDouble(v, CultureInfo.InvariantCulture) : 0;
        public float GetFloat(int columnIndex) => (float)GetDouble(columnIndex);
        public void Close() { }
    }
}

namespace Android.Database.Sqlite
{
    public class SQLiteException : Java.Lang.Throwable
    {
        public SQLiteException(string message, Exception inner = null) : base(message, inner) { }
    }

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

        public bool IsOpen => connection.State == System.Data.ConnectionState.Open;
        public bool InTransaction { get { lock (gate) return levels.Count > 0; } }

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

        public void ExecSQL(string sql) => ExecSQL(sql, null);
        public void ExecSQL(string sql, object[] bindArgs) => Run(sql, bindArgs, c => c.ExecuteNonQuery());

        public ICursor RawQuery(string sql, string[] selectionArgs) => Run(sql, selectionArgs, c =>
        {
            using var reader = c.ExecuteReader();
            var rows = new List<object[]>();
            while (reader.Read())
                rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? null : reader.GetValue(i)).ToArray());
            return new Cursor(Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray(), rows);
        });

        public long InsertOrThrow(string table, string nullColumnHack, ContentValues values)
        {
            var keys = values.Values.Keys.ToList();
            string sql = keys.Count == 0
                ? $"INSERT INTO {table} ({nullColumnHack}) VALUES (NULL)"
                : $"INSERT INTO {table} ({string.Join(", ", keys)}) VALUES ({string.Join(", ", keys.Select(k => "?"))})";
            return Run(sql, keys.Select(k => values.Values[k]).ToArray(), c => { c.ExecuteNonQuery(); c.CommandText = "SELECT last_insert_rowid()"; c.Parameters.Clear(); return (long)c.ExecuteScalar(); });
        }

        public long Insert(string table, string nullColumnHack, ContentValues values)
        {
            try { return InsertOrThrow(table, nullColumnHack, values); }
            catch (SqliteException) { return -1; }
        }

        private static string Where(string whereClause) => string.IsNullOrEmpty(whereClause) ? "" : " WHERE " + whereClause;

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

        public void Close() { lock (gate) connection.Close(); }
    }

    // Opens the database file in the device folder and brings its schema to the helper's version (PRAGMA user_version).
    public abstract class SQLiteOpenHelper : Java.Lang.Object
    {
        private readonly Context context;
        private readonly int version;
        private SQLiteDatabase database;

        protected SQLiteOpenHelper(Context context, string name, SQLiteDatabase.ICursorFactory factory, int version)
        {
            this.context = context;
            DatabaseName = name;
            this.version = version;
        }

        public string DatabaseName { get; }
        public SQLiteDatabase WritableDatabase => Open();
        public SQLiteDatabase ReadableDatabase => Open();

        public abstract void OnCreate(SQLiteDatabase db);
        public abstract void OnUpgrade(SQLiteDatabase db, int oldVersion, int newVersion);
        public virtual void OnDowngrade(SQLiteDatabase db, int oldVersion, int newVersion) =>
            throw new SQLiteException($"Can't downgrade database from version {oldVersion} to {newVersion}");
        public virtual void OnOpen(SQLiteDatabase db) { }

        private SQLiteDatabase Open()
        {
            lock (this)
            {
                if (database != null && database.IsOpen) return database;
                var db = new SQLiteDatabase(DatabaseName == null ? ":memory:" : context.GetDatabasePath(DatabaseName).AbsolutePath);
                int current = db.Version;
                if (current != version)
                {
                    db.BeginTransaction();
                    try
                    {
                        if (current == 0) OnCreate(db);
                        else if (current > version) OnDowngrade(db, current, version);
                        else OnUpgrade(db, current, version);
                        db.Version = version;
                        db.SetTransactionSuccessful();
                    }
                    finally { db.EndTransaction(); }
                }
                OnOpen(db);
                return database = db;
            }
        }

        public void Close() { lock (this) { database?.Close(); database = null; } }
    }
}
