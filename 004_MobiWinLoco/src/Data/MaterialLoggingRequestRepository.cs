using System;
using System.Collections.Generic;
using System.Linq;
using CytaRix.Logging;
using MobiWinLoco.General;
using MobiWinLoco.General.Repositories;
using FenreTor.AppService.MaterialLoadServiceConsumer;
using Android.Database.Sqlite;

namespace MobiWinLoco.Data
{
	/// <summary>
	/// Repository for reading/writing data into the material loggings table.
	/// </summary>
	public class MaterialLoggingRequestRepository : IMaterialLoggingRequestRepository
	{
		private SQLiteDatabase database;
		private ILogger Logger { get; set; }

		#region Constructors

		public MaterialLoggingRequestRepository(SQLiteDatabase database, ILogger logger)
		{
			this.database = database;
			Logger = logger;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Delete material loggings with the given ids
		/// </summary>
		/// <param name="materialLoggingIds"></param>
		/// <returns></returns>
		public bool Delete(List<Guid> materialLoggingIds)
		{
			// An empty list commits nothing and still reports success.
			bool bSuccess = true;
			if (materialLoggingIds.Count > 0)
			{
				try
				{
					//Delete in all, either all of the given positions are deleted, or theres a fail and none are deleted.
					database.BeginTransaction();

					foreach (Guid materialLoggingId in materialLoggingIds)
					{
						database.Delete("MaterialLoggingRequests", $"uId = ?", new string[] { materialLoggingId.ToString() });
					}
					database.SetTransactionSuccessful();
				}
				catch (Exception ex)
				{
					Logger.LogException(LogSeverity.Error, "Failed to delete batch of material logging requests", ex);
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
		/// Delete material loggings with the given ids
		/// </summary>
		/// <param name="materialLoggingIds"></param>
		/// <returns></returns>
		public bool Delete(params Guid[] materialLoggingIds)
		{
			return Delete(materialLoggingIds.ToList());
		}

		/// <summary>
		/// Delete all saved material loadings
		/// </summary>
		/// <returns></returns>
		public bool DeleteAll()
		{
			bool bSuccess = true;
			try
			{
				database.BeginTransaction();

				// An empty where clause with no arguments removes every row in the table.
				database.Delete("MaterialLoggingRequests", "", null);
				database.SetTransactionSuccessful();

			}
			catch (Exception ex)
			{
				Logger.LogException(LogSeverity.Error, "Failed to delete all material logging requests", ex);
				bSuccess = false;
			}
			finally
			{
				database.EndTransaction();
			}
			return bSuccess;
		}

		/// <summary>
		/// Gets material loadings from the database
		/// </summary>
		/// <param name="iTake"></param>
		/// <returns>list of material loadings</returns>
		public List<MaterialLoggingRequest> GetMaterialLoggings(int iTake)
		{
			Android.Database.ICursor resultCursor = null;
			try
			{               
				var list = new List<MaterialLoggingRequest>();
				// Same ordering and limit rule as the material loads query; column indexes below
				// follow this SELECT.
				resultCursor = database.RawQuery("SELECT iId, uId, dtTime, dfNS, dfEW, dfAmount, iMaterialId, iMaterialProjectId, strRoadNumber FROM MaterialLoggingRequests ORDER BY dtTime ASC LIMIT ?", new string[] { iTake.ToString() });
				bool moveToFirst = resultCursor.MoveToFirst();
				while (moveToFirst)
				{
					list.Add(new MaterialLoggingRequest
					{
						Identifier = Guid.Parse(resultCursor.GetString(1)),
						DateTimeUtc = new DateTime(resultCursor.GetLong(2)),
						NS = resultCursor.GetDouble(3),
						EW = resultCursor.GetDouble(4),
						Amount = resultCursor.GetDouble(5),
						MaterialLoadLoadTypeId = resultCursor.GetInt(6),
						MaterialLoadProjectId = resultCursor.IsNull(7) ? null : (int?)resultCursor.GetInt(7),
						RoadLink = resultCursor.GetString(8)
					});

					moveToFirst = resultCursor.MoveToNext();
				}

				return list;
			}
			catch (Exception e)
			{
				Logger.LogException(LogSeverity.Error, "Failed to read from MaterialLoggingRequests table", e);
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
		/// Save material loggings to database
		/// </summary>
		/// <param name="materialLoggingRequest"></param>
		/// <returns>Boolean</returns>
		public bool Insert(MaterialLoggingRequest materialLoggingRequest)
		{
			try
			{
				Android.Content.ContentValues values = GetContentValues(materialLoggingRequest);

				if ((int)database.InsertOrThrow("MaterialLoggingRequests", null, values) >= 0)
				{
					return true;
				}
				else
				{
					Logger.LogMessage(LogSeverity.Error, "Failed to insert into MaterialLoggingRequests table.");
					return false;
				}

			}
			catch (Exception e)
			{
				Logger.LogException(LogSeverity.Error, "Failed to insert into MaterialLoggingRequests table", e);
				return false;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Takes a material logging request model and covnerts its properties to software readable database "ContentValues", 
		/// ready for insert into the database
		/// </summary>
		/// <param name="materialLoggingRequest"></param>
		/// <returns></returns>
		private Android.Content.ContentValues GetContentValues(MaterialLoggingRequest materialLoggingRequest)
		{
			Android.Content.ContentValues values = new Android.Content.ContentValues();
			values.Put("uId", materialLoggingRequest.Identifier.ToString());
			values.Put("dtTime", materialLoggingRequest.DateTimeUtc.Ticks);
			values.Put("dfNS", materialLoggingRequest.NS);
			values.Put("dfEW", materialLoggingRequest.EW);
			values.Put("dfAmount", materialLoggingRequest.Amount);
			values.Put("iMaterialId", materialLoggingRequest.MaterialLoadLoadTypeId);
			// The column is left out when there is no project id, so it reads back as NULL rather
			// than 0.
			if (materialLoggingRequest.MaterialLoadProjectId != null)
				values.Put("iMaterialProjectId", materialLoggingRequest.MaterialLoadProjectId.Value);
			values.Put("strRoadNumber", materialLoggingRequest.RoadLink);
			return values;
		}
		#endregion
	}
}
