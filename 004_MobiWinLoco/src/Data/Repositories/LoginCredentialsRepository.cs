/*
 * Stores recently used login credentials in the LoginCredentials table, one entry per pair of
 * customer code and vehicle number. InsertOrUpdate looks the pair up and then either rewrites the
 * matching rows or adds a new one. The parameterless GetLoginCredentials returns at most five
 * entries, newest first, and deletes older rows as a side effect; the overload taking a pair
 * returns the newest match. GetModelFromCursor converts rows by column position and
 * GetContentValues by column name, so both must follow the table layout created in the database
 * schema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database.Sqlite;
using CytaRix.Logging;
using MobiWinLoco.General.Models;
using MobiWinLoco.General.Repositories;

namespace MobiWinLoco.Data
{
    public class LoginCredentialsRepository : ILoginCredentialsRepository
    {
        private ILogger Logger { get; set; }

        private readonly SQLiteDatabase database;

        public LoginCredentialsRepository(SQLiteDatabase database, ILogger logger)
        {
            this.database = database;
            Logger = logger;
        }

        /// <summary>
        /// The lookup only decides the branch: any matching row sends the call to Update, and no
        /// match sends it to Insert. Example: saving credentials for a pair seen before rewrites
        /// that row with the new LastUsed, which moves it to the top of the lists returned below.
        /// An exception from the lookup is logged and gives false.
        /// </summary>
        public bool InsertOrUpdate(LoginCredentialsModel loginCredentials)
        {
            Android.Database.ICursor cursor = null;

            try
            {
                cursor = this.database.RawQuery("SELECT * FROM LoginCredentials WHERE strCustomerCode =? AND strVehicleNumber =? ",
                    new string[] { loginCredentials.CustomerCode, loginCredentials.VehicleNumber });

                if (cursor.Count > 0)
                    return Update(loginCredentials);

                return Insert(loginCredentials);
            }
            catch (Exception exception)
            {
                Logger.LogException(LogSeverity.Error, "Failed to insert or update in LoginCredentials table", exception);
                return false;
            }
            finally
            {
                // The cursor stays open while Insert or Update runs and is closed here after they
                // return.
                if (cursor != null)
                {
                    cursor.Close();
                    cursor.Dispose();
                }
            }
        }

        /// <summary>
        /// Adds a row without iId, so SQLite assigns the id. InsertOrThrow throws on a constraint
        /// error and a negative row id marks the other failure; both are logged and give false.
        /// </summary>
        private bool Insert(LoginCredentialsModel loginCredentials)
        {
            try
            {
                ContentValues values = GetContentValues(loginCredentials);

                if (database.InsertOrThrow("LoginCredentials", null, values) < 0)
                {
                    Logger.LogMessage(LogSeverity.Error, "Failed to insert into LoginCredentials table.");
                    return false;
                }

                return true;
            }
            catch (Exception exception)
            {
                Logger.LogException(LogSeverity.Error, "Failed to insert into LoginCredentials table", exception);
                return false;
            }
        }

        /// <summary>
        /// Overwrites every stored field of all rows with this customer code and vehicle number.
        /// iId is not among the values, so the existing id stays.
        /// </summary>
        private bool Update(LoginCredentialsModel loginCredentials)
        {
            try
            {
                ContentValues values = GetContentValues(loginCredentials);

                if (database.Update("LoginCredentials", values, "strCustomerCode =? AND strVehicleNumber =?", new string[] { loginCredentials.CustomerCode, loginCredentials.VehicleNumber }) < 0)
                {
                    Logger.LogMessage(LogSeverity.Error, "Failed to update in LoginCredentials table.");
                    return false;
                }

                return true;
            }
            catch (Exception exception)
            {
                Logger.LogException(LogSeverity.Error, "Failed to update in LoginCredentials table", exception);
                return false;
            }
        }

        /// <summary>
        /// Reads the whole table, sorts it by LastUsed descending and keeps at most five entries.
        /// An empty table gives an empty list, and a read that throws gives null.
        /// </summary>
        public List<LoginCredentialsModel> GetLoginCredentials()
        {
            Android.Database.ICursor cursor = null;

            try
            {
                List<LoginCredentialsModel> lstLoginCredentials = new List<LoginCredentialsModel>();

                cursor = this.database.RawQuery("SELECT * FROM LoginCredentials", new string[0]);

                if (cursor.MoveToFirst() == true)
                {
                    do
                    {
                        lstLoginCredentials.Add(GetModelFromCursor(cursor));
                    }
                    while (cursor.MoveToNext() == true);
                }

                lstLoginCredentials = lstLoginCredentials.OrderByDescending(lc => lc.LastUsed).ToList();

                // Example: with 7 rows, numToRemove is 2, TakeLast picks the two oldest after
                // sorting, their ids are deleted and the first five are returned. The deferred
                // TakeLast is enumerated by Select and ToList at the Delete call, and the result
                // is cut to five whatever Delete reports.
                if(lstLoginCredentials.Count > 5)
                {
                    int numToRemove = lstLoginCredentials.Count - 5;

                    //Remove oldest items
                    var lstToRemove = lstLoginCredentials.TakeLast(numToRemove);

                    Delete(lstToRemove.Select(lc => lc.Id).ToList());

                    //Only return top 5
                    lstLoginCredentials = lstLoginCredentials.Take(5).ToList();
                    
                }

                return lstLoginCredentials;
            }
            catch (Exception exception)
            {
                Logger.LogException(LogSeverity.Error, "Failed to read from LoginCredentials table", exception);
            }
            finally
            {
                if (cursor != null)
                {
                    cursor.Close();
                    cursor.Dispose();
                }
            }

            return null;
        }

        /// <summary>
        /// Several rows can share a pair, so the matches are sorted by LastUsed and the newest is
        /// returned. Null means either no match or a failed read; a failed read is logged with the
        /// pair.
        /// </summary>
        public LoginCredentialsModel GetLoginCredentials(string customerCode, string vehicleNumber)
        {
            Android.Database.ICursor cursor = null;

            try
            {
                List<LoginCredentialsModel> lstLoginCredentials = new List<LoginCredentialsModel>();
                
                cursor = this.database.RawQuery("SELECT * FROM LoginCredentials WHERE strCustomerCode =? AND strVehicleNumber =? ", new string[] { customerCode, vehicleNumber });

                if (cursor.MoveToFirst() == true)
                {
                    do
                    {
                        lstLoginCredentials.Add(GetModelFromCursor(cursor));
                    }
                    while (cursor.MoveToNext() == true);
                }

                return lstLoginCredentials.OrderByDescending(lc => lc.LastUsed).FirstOrDefault();
            }
            catch (Exception exception)
            {
                Logger.LogException(LogSeverity.Error, "Failed to read from LoginCredentials table. CustomerCode: " + customerCode + ", VehicleNumber: " + vehicleNumber + ".", exception);
            }
            finally
            {
                if (cursor != null)
                {
                    cursor.Close();
                    cursor.Dispose();
                }
            }

            return null;
        }

        public bool Delete(params int[] ids)
        {
            return Delete(ids.ToList());
        }

        /// <summary>
        /// All deletes share one transaction, so an exception rolls back every id in the batch and
        /// returns false. An empty list returns true at once, and an unknown id removes nothing.
        /// </summary>
        public bool Delete(List<int> ids)
        {
            bool success = true;

            if (ids.Count > 0)
            {
                try
                {
                    database.BeginTransaction();
                    foreach (var id in ids)
                    {
                        database.Delete("LoginCredentials", "iId = ?", new string[] { id.ToString() });
                    }
                    database.SetTransactionSuccessful();
                }
                catch (Exception e)
                {
                    Logger.LogException(LogSeverity.Error, "Failed to delete batch of login credentials", e);
                    success = false;
                }
                finally
                {
                    database.EndTransaction();
                }
            }

            return success;
        }

        /// <summary>
        /// Clears the table in one transaction; a failure is logged, rolled back and reported as
        /// false.
        /// </summary>
        public bool DeleteAll()
        {
            bool success = true;

            try
            {
                database.BeginTransaction();
                database.Delete("LoginCredentials", "", null);
                database.SetTransactionSuccessful();
            }
            catch (Exception e)
            {
                Logger.LogException(LogSeverity.Error, "Failed to delete all login credentials", e);
                success = false;
            }
            finally
            {
                database.EndTransaction();
            }

            return success;
        }

        #region Helper methods

        /// <summary>
        /// Reads by the column position of SELECT *, which follows the CREATE TABLE order: 0 is
        /// iId, 1 is dtLastUsedUtc as ticks, 2 is strCustomerCode, 3 is strVehicleNumber, 4 is
        /// strVehicleName, and 5 to 8 are the four vehicle integers. Adding or reordering table
        /// columns shifts these indexes.
        /// </summary>
        private LoginCredentialsModel GetModelFromCursor(Android.Database.ICursor cursor)
        {
            return new LoginCredentialsModel
            {
                Id = cursor.GetInt(0),

                LastUsed = new DateTime(cursor.GetLong(1)),

                CustomerCode = cursor.GetString(2),

                VehicleNumber = cursor.GetString(3),

                VehicleName = cursor.GetString(4),

                VehicleId = cursor.GetInt(5),

                VehicleStatusNumber = cursor.GetInt(6),

                VehicleGroupId = cursor.GetInt(7),

                VehicleTypeId = cursor.GetInt(8)
            };
        }

        /// <summary>
        /// Id is not written, so an insert gets a new SQLite id and an update keeps the old one.
        /// LastUsed is stored as ticks and read back with new DateTime, which produces a DateTime
        /// of unspecified kind.
        /// </summary>
        private ContentValues GetContentValues(LoginCredentialsModel loginCredentials)
        {
            ContentValues values = new ContentValues();

            values.Put("dtLastUsedUtc", loginCredentials.LastUsed.Ticks);
            values.Put("strCustomerCode", loginCredentials.CustomerCode);
            values.Put("strVehicleNumber", loginCredentials.VehicleNumber);
            values.Put("strVehicleName", loginCredentials.VehicleName);
            values.Put("iVehicleId", loginCredentials.VehicleId);
            values.Put("iVehicleStatusNumber", loginCredentials.VehicleStatusNumber);
            values.Put("iVehicleGroupId", loginCredentials.VehicleGroupId);
            values.Put("iVehicleTypeId", loginCredentials.VehicleTypeId);
            return values;
        }

        #endregion

    }
}
