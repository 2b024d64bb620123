/*
 * Queues material loads in the local MaterialLoads table. Insert writes a model's time as ticks,
 * its optional position and its amount, unit and material. GetMaterialLoads reads the oldest rows
 * up to a count, and the Delete overloads remove rows by their integer iId, which is the Id each
 * read model carries. Failures are logged and reported as false or null instead of thrown, and all
 * calls use the SQLiteDatabase given to the constructor.
 */
using Android.Content;
using Android.Database.Sqlite;
using CytaRix.Logging;
using MobiWinLoco.General.Repositories;
using FenreTor.AppService.PositionServiceConsumer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobiWinLoco.Data
{
    public class MaterialLoadRepository : IMaterialLoadRepository
    {
        private SQLiteDatabase database;

        private ILogger Logger { get; set; }

        public MaterialLoadRepository(SQLiteDatabase database, ILogger logger)
        {
            this.database = database;
            Logger = logger;
        }

        /// <summary>
        /// iId is not written, so SQLite assigns it. InsertOrThrow turns constraint errors into
        /// exceptions and a negative row id covers the other failure; both end as a logged false.
        /// </summary>
        public bool Insert(MaterialLoadModel materialLoad)
        {
            try
            {
                ContentValues values = GetContentValues(materialLoad);

                if (this.database.InsertOrThrow("MaterialLoads", null, values) < 0)
                {
                    Logger.LogMessage(LogSeverity.Error, "Failed to insert into MaterialLoads table.");
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.LogException(LogSeverity.Error, "Failed to insert into MaterialLoads table", e);
                return false;
            }
        }

        /// <summary>
        /// Returns up to iTake loads, oldest dtTime first. An empty table gives an empty list and a
        /// failed read gives null.
        /// </summary>
        public List<MaterialLoadModel> GetMaterialLoads(int iTake)
        {
            Android.Database.ICursor cursor = null;

            try
            {
                List<MaterialLoadModel> lstMaterialLoads = new List<MaterialLoadModel>();

                cursor = this.database.RawQuery("SELECT iId, dtTime, dfNS, dfEW, dfAmount, strUnit, strMaterial FROM MaterialLoads ORDER BY dtTime ASC LIMIT ?", new string[] { iTake.ToString() });

                if (cursor.MoveToFirst() == true)
                {
                    do
                    {
                        // Indexes follow the SELECT list, and dtTime ticks become a DateTime. NS
                        // and EW are nullable columns since the version 3 schema, so IsNull maps a
                        // missing position to null.
                        lstMaterialLoads.Add(new MaterialLoadModel
                        {
                            Id = cursor.GetInt(0),
                            TimeStamp = new DateTime(cursor.GetLong(1)),
                            NS = cursor.IsNull(2) ? (double?)null : cursor.GetDouble(2),
                            EW = cursor.IsNull(3) ? (double?)null : cursor.GetDouble(3),
                            Amount = cursor.GetDouble(4),
                            Unit = cursor.GetString(5),
                            Material = cursor.GetString(6)
                        });
                    }
                    while (cursor.MoveToNext() == true);
                }

                return lstMaterialLoads;
            }
            catch (Exception e)
            {
                Logger.LogException(LogSeverity.Error, "Failed to read from MaterialLoads table", e);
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

        public bool Delete(params int[] materialLoadIds)
        {
            return Delete(materialLoadIds.ToList());
        }

        /// <summary>
        /// All ids are deleted in one transaction, so an exception rolls the whole batch back and
        /// returns false. An empty list returns true without opening a transaction.
        /// </summary>
        public bool Delete(List<int> materialLoadIds)
        {
            bool success = true;

            if (materialLoadIds.Count > 0)
            {
                try
                {
                    database.BeginTransaction();
                    foreach (var id in materialLoadIds)
                    {
                        database.Delete("MaterialLoads", "iId = ?", new string[] { id.ToString() });
                    }
                    database.SetTransactionSuccessful();
                }
                catch (Exception e)
                {
                    Logger.LogException(LogSeverity.Error, "Failed to delete batch of material loads", e);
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
                database.Delete("MaterialLoads", "", null);
                database.SetTransactionSuccessful();
            }
            catch (Exception e)
            {
                Logger.LogException(LogSeverity.Error, "Failed to delete all material loads", e);
                success = false;
            }
            finally
            {
                database.EndTransaction();
            }

            return success;
        }

        private ContentValues GetContentValues(MaterialLoadModel materialLoad)
        {
            ContentValues values = new ContentValues();

            values.Put("dtTime", materialLoad.TimeStamp.Ticks);
            // A missing coordinate is written as an explicit NULL. The columns accept NULL since
            // the version 3 schema, and GetMaterialLoads turns it back into null.
            if (materialLoad.NS.HasValue)
            {
                values.Put("dfNS", materialLoad.NS.Value);
            }
            else
            {
                values.PutNull("dfNS");
            }

            if (materialLoad.EW.HasValue)
            {
                values.Put("dfEW", materialLoad.EW.Value);
            }
            else
            {
                values.PutNull("dfEW");
            }
            values.Put("dfAmount", materialLoad.Amount);
            values.Put("strUnit", materialLoad.Unit);
            values.Put("strMaterial", materialLoad.Material);

            return values;
        }
    }
}
