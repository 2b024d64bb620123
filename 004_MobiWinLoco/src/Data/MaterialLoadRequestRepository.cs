using System;
using System.Collections.Generic;
using System.Linq;
using CytaRix.Logging;
using MobiWinLoco.General.Repositories;
using Android.Database.Sqlite;
using MobiWinLoco.General;
using Android.Content;
using Android.Database;
using FenreTor.AppService.MaterialLoadServiceConsumer;

namespace MobiWinLoco.Data
{
	/// <summary>
	/// Repository for reading/writing data into the material loads table.
	/// </summary>
	public class MaterialLoadRequestRepository : IMaterialLoadRequestRepository
	{		

		#region Private Class Properties

		private SQLiteDatabase database;
		private ILogger Logger { get; set; }

		#endregion

		#region Constructors

		public MaterialLoadRequestRepository(SQLiteDatabase database, ILogger logger)
		{
			this.database = database;
			Logger = logger;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Delete material loads with the given ids
		/// </summary>
		/// <param name="materialLoadIds"></param>
		/// <returns></returns>
		public bool Delete(List<Guid> materialLoadIds)
		{
			// An empty list commits nothing and still reports success.
			bool bSuccess = true;
			if (materialLoadIds.Count > 0)
			{
				try
				{
					//Delete in all, either all of the given positions are deleted, or theres a fail and none are deleted.
					database.BeginTransaction();

					foreach (Guid materialLoadId in materialLoadIds)
					{
						database.Delete("MaterialLoadRequests", $"uId = ?", new string[] { materialLoadId.ToString()});
					}
					database.SetTransactionSuccessful();
				}
				catch (Exception ex)
				{
					Logger.LogException(LogSeverity.Error, "Failed to delete batch of material load requests", ex);
					bSuccess = false;
				}
				finally
				{  
					//Should always be called, closes the commit if it wasn't successful.
					database.EndTransaction();
				}
			}            

			return bSuccess;
		}

		/// <summary>
		/// Delete material loads with the given ids
		/// </summary>
		/// <param name="materialLoadIds"></param>
		/// <returns></returns>
		public bool Delete(params Guid[] materialLoadIds)
		{
			return Delete(materialLoadIds.ToList());
		}

		/// <summary>
		/// Delete all saved material loads
		/// </summary>
		/// <returns></returns>
		public bool DeleteAll()
		{
			bool bSuccess = true;
			try
			{
				database.BeginTransaction();

				// An empty where clause with no arguments removes every row in the table.
				database.Delete("MaterialLoadRequests", "", null);
				database.SetTransactionSuccessful();

			}
			catch (Exception ex)
			{
				Logger.LogException(LogSeverity.Error, "Failed to delete all material load requests", ex);
				bSuccess = false;
			}
			finally
			{
				database.EndTransaction();
			}
			return bSuccess;
		}

		/// <summary>
		/// Gets material loads from the database
		/// </summary>
		/// <param name="iTake"></param>
		/// <returns>list of material loads</returns>
		public List<MaterialLoadRequest> GetMaterialLoads(int iTake)
		{
			ICursor resultCursor = null;
			try
			{               
				List<MaterialLoadRequest> list = new List<MaterialLoadRequest>();
				// Rows come oldest first by stored ticks, and at most iTake of them;
				// iMaterialProjectId is selected but never read into the model.
				resultCursor = database.RawQuery("SELECT iId, uId, dtTime, dfNS, dfEW, dfAmount, dfMaxLoad, iMaterialId, iMaterialProjectId FROM MaterialLoadRequests ORDER BY dtTime ASC LIMIT ?", new string[] { iTake.ToString() });
				bool moveToFirst = resultCursor.MoveToFirst();
				while (moveToFirst)
				{
					// Column indexes follow the SELECT order, so reordering the column list breaks
					// these reads.
					list.Add(new MaterialLoadRequest
					{
						Identifier = Guid.Parse(resultCursor.GetString(1)),
						TimeStamp = new DateTime(resultCursor.GetLong(2)),
						NS = resultCursor.GetDouble(3),
						EW = resultCursor.GetDouble(4),
						Amount = resultCursor.GetDouble(5),
						MaxWeight = resultCursor.GetDouble(6),
						MaterialLoadLoadTypeId = resultCursor.GetInt(7),
					});

					moveToFirst = resultCursor.MoveToNext();
				}

				// An empty table gives an empty list; only an exception gives null, so callers
				// must tell the two apart.
				return list;
			}
			catch (Exception e)
			{
				Logger.LogException(LogSeverity.Error, "Failed to read from MaterialLoadRequests table", e);
			}
			finally
			{
				if (resultCursor != null)
				{
					resultCursor.Close();
					resultCursor.Dispose();
				}
			}

			return null;
		}

		/// <summary>
		/// Save material loads to database
		/// </summary>
		/// <param name="materialLoadRequest"></param>
		/// <returns>Boolean</returns>
		public bool Insert(MaterialLoadRequest materialLoadRequest)
		{
			try
			{
				ContentValues values = GetContentValues(materialLoadRequest);

				// InsertOrThrow throws on a constraint failure, so a bad row usually reaches the
				// catch rather than the else branch.
				if ((int)database.InsertOrThrow("MaterialLoadRequests", null, values) >= 0)
				{
					return true;
				}
				else
				{
					Logger.LogMessage(LogSeverity.Error, "Failed to insert into MaterialLoadRequests table.");
					return false;
				}

			}
			catch (Exception e)
			{
				Logger.LogException(LogSeverity.Error, "Failed to insert into MaterialLoadRequests table", e);
				return false;
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Takes a material load request model and covnerts its properties to software readable database "ContentValues", 
		/// ready for insert into the database
		/// </summary>
		/// <param name="materialLoadRequest"></param>
		/// <returns></returns>
		private ContentValues GetContentValues(MaterialLoadRequest materialLoadRequest)
		{
			ContentValues values = new ContentValues();
			values.Put("uId", materialLoadRequest.Identifier.ToString());
			// Time is stored as ticks so that ORDER BY dtTime sorts chronologically; one second is
			// 10,000,000 ticks.
			values.Put("dtTime", materialLoadRequest.TimeStamp.Ticks);
			values.Put("dfNS", materialLoadRequest.NS);
			values.Put("dfEW", materialLoadRequest.EW);
			values.Put("dfAmount", materialLoadRequest.Amount);
			values.Put("dfMaxLoad", materialLoadRequest.MaxWeight);
			// Only the load type goes into iMaterialId; no project id is written here.
			values.Put("iMaterialId", materialLoadRequest.MaterialLoadLoadTypeId);
			return values;
		}
		#endregion
	}
}
