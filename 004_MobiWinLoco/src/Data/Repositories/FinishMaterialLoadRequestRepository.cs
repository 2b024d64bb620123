/*
 * Keeps finish-of-material-load requests in the local FinishMaterialLoadRequests table as a
 * time-ordered queue. Insert adds a row keyed by the request's Guid, and GetFinishMaterialLoads
 * reads the oldest rows up to a count. The Delete overloads remove rows by those same Guids, so a
 * batch that was read can be cleared by passing back its Identifier values. Every method works on
 * the SQLiteDatabase handed to the constructor, logs failures and reports them as false or null
 * instead of throwing.
 */
using Android.Content;
using Android.Database.Sqlite;
using CytaRix.Logging;
using MobiWinLoco.General.Repositories;
using FenreTor.AppService.MaterialLoadServiceConsumer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobiWinLoco.Data
{
    public class FinishMaterialLoadRequestRepository : IFinishMaterialLoadRequestRepository
    {
        private SQLiteDatabase database;

        private ILogger Logger { get; set; }

        public FinishMaterialLoadRequestRepository(SQLiteDatabase database, ILogger logger)
        {
            this.database = database;
            Logger = logger;
        }

        /// <summary>
        /// Deletes all given Guids in one transaction: either every delete is committed, or after
        /// an exception EndTransaction rolls all of them back and false is returned. An empty list
        /// returns true without touching the database, and a Guid with no matching row deletes
        /// nothing without failing.
        /// </summary>
        public bool Delete(List<Guid> finishMaterialLoadIds)
        {
            bool success = true;

            if (finishMaterialLoadIds.Count > 0)
            {
                try
                {
                    database.BeginTransaction();
                    foreach (var id in finishMaterialLoadIds)
                    {
                        // The Guid is matched in its default string form, the same form
                        // GetContentValues writes into uId.
                        database.Delete("FinishMaterialLoadRequests", "uId = ?", new string[] { id.ToString() });
                    }
                    database.SetTransactionSuccessful();
                }
                catch (Exception e)
                {
                    Logger.LogException(LogSeverity.Error, "Failed to delete batch of finish material load requests", e);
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
        /// Calling with no arguments passes an empty list and so returns true.
        /// </summary>
        public bool Delete(params Guid[] finishMaterialLoadIds)
        {
            return Delete(finishMaterialLoadIds.ToList());
        }

        /// <summary>
        /// Clears the table inside a transaction; a failure is logged, rolled back by
        /// EndTransaction and reported as false.
        /// </summary>
        public bool DeleteAll()
        {
            bool success = true;

            try
            {
                database.BeginTransaction();
                database.Delete("FinishMaterialLoadRequests", "", null);
                database.SetTransactionSuccessful();
            }
            catch (Exception e)
            {
                Logger.LogException(LogSeverity.Error, "Failed to delete all finish material load requests", e);
                success = false;
            }
            finally
            {
                database.EndTransaction();
            }

            return success;
        }

        /// <summary>
        /// Returns up to iTake requests, oldest dtTime first. The result is an empty list when the
        /// table has no rows and null when the query or the row mapping throws, so callers can tell
        /// "nothing queued" from a failure.
        /// </summary>
        public List<FinishMaterialLoadRequest> GetFinishMaterialLoads(int iTake)
        {
            Android.Database.ICursor cursor = null;

            try
            {
                List<FinishMaterialLoadRequest> lstFinishMaterialLoads = new List<FinishMaterialLoadRequest>();

                cursor = this.database.RawQuery("SELECT iId, uId, dtTime, dfNS, dfEW, iUnloadingType, iDepotId, iMaterialLoadProjectId, iDistributorVehicleId FROM FinishMaterialLoadRequests ORDER BY dtTime ASC LIMIT ?", new string[] { iTake.ToString() });

                if (cursor.MoveToFirst() == true)
                {
                    do
                    {
                        // Column indexes follow the SELECT list, so index 1 is uId and index 8 is
                        // iDistributorVehicleId. dtTime holds DateTime ticks, and each of the
                        // three optional ids becomes null when its column is NULL.
                        lstFinishMaterialLoads.Add(new FinishMaterialLoadRequest
                        {
                            Identifier = Guid.Parse(cursor.GetString(1)),
                            DateTimeUtc = new DateTime(cursor.GetLong(2)),
                            NS = cursor.GetDouble(3),
                            EW = cursor.GetDouble(4),
                            UnloadingType = (MaterialLoadMaterialLoadUnloadingType)cursor.GetInt(5),
                            DepotId = cursor.IsNull(6) ? (int?)null : cursor.GetInt(6),
                            MaterialLoadProjectId = cursor.IsNull(7) ? (int?)null : cursor.GetInt(7),
                            DistributorVehicleId = cursor.IsNull(8) ? (int?)null : cursor.GetInt(8)
                        });
                    }
                    while (cursor.MoveToNext() == true);
                }

                return lstFinishMaterialLoads;
            }
            catch (Exception e)
            {
                Logger.LogException(LogSeverity.Error, "Failed to read from FinishMaterialLoadRequests table", e);
            }
            finally
            {
                // Closing in finally releases the cursor on success, on failure and on the early
                // return.
                if (cursor != null)
                {
                    cursor.Close();
                    cursor.Dispose();
                }
            }

            return null;
        }

        public bool Insert(FinishMaterialLoadRequest finishRequest)
        {
            try
            {
                ContentValues values = GetContentValues(finishRequest);

                // InsertOrThrow reports constraint errors as exceptions, and a negative row id
                // covers the non-throwing failure path; both end as a logged false. iId is left
                // out, so SQLite assigns it.
                if (this.database.InsertOrThrow("FinishMaterialLoadRequests", null, values) < 0)
                {
                    Logger.LogMessage(LogSeverity.Error, "Failed to insert into FinishMaterialLoadRequests table.");
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.LogException(LogSeverity.Error, "Failed to insert into FinishMaterialLoadRequests table", e);
                return false;
            }
        }

        private ContentValues GetContentValues(FinishMaterialLoadRequest finishRequest)
        {
            ContentValues values = new ContentValues();

            values.Put("uId", finishRequest.Identifier.ToString());
            values.Put("dtTime", finishRequest.DateTimeUtc.Ticks);
            values.Put("dfNS", finishRequest.NS);
            values.Put("dfEW", finishRequest.EW);
            values.Put("iUnloadingType", (int)finishRequest.UnloadingType);

            // The optional ids are put only when set. A column left out of the values is stored as
            // NULL, which GetFinishMaterialLoads reads back as null.
            if (finishRequest.DepotId.HasValue)
                values.Put("iDepotId", finishRequest.DepotId.Value);

            if (finishRequest.MaterialLoadProjectId.HasValue)
                values.Put("iMaterialLoadProjectId", finishRequest.MaterialLoadProjectId.Value);

            if (finishRequest.DistributorVehicleId.HasValue)
                values.Put("iDistributorVehicleId", finishRequest.DistributorVehicleId.Value);

            return values;
        }
    }
}
