using System;
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Database.Sqlite;
using CytaRix.Logging;
using MobiWinLoco.General;
using MobiWinLoco.General.Repositories;
using FenreTor.AppService.PositionServiceConsumer;

namespace MobiWinLoco.Data
{
	/// <summary>
	/// Repository for reading/writing data into the positions table.
	/// </summary>
	public class PositionsRepository : IPositionsRepository
	{
		#region Private Class Properties

		private SQLiteDatabase database;
		private ILogger Logger { get; set; }

		#endregion

		#region Constructors

		public PositionsRepository(SQLiteDatabase database, ILogger logger)
		{
			this.database = database;
			Logger = logger;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Saves the specified position to the database.
		/// </summary>
		/// <param name="position"></param>
		/// <returns></returns>
		public bool Insert(PositionModel position)
		{
			try
			{
				ContentValues values = GetContentValues(position);

				if ((int)database.InsertOrThrow("Positions", null, values) >= 0)
				{
					return true;
				}
				else
				{
					Logger.LogMessage(LogSeverity.Error, "Failed to insert into Position table.");
					return false;
				}

			}
			catch (Exception e)
			{
				Logger.LogException(LogSeverity.Error, "Failed to insert into Position table", e);
				return false;
			}
		}

		/// <summary>
		/// Gets positions from the database
		/// </summary>
		/// <param name="take"></param>
		/// <returns>list of positions</returns>
		/// <remarks>Only gets logged or auto logged positions in this method</remarks>
		public List<PositionModel> GetPositions(int take)
		{
			ICursor resultCursor = null;
			try
			{
				var list = new List<PositionModel>();
				// Oldest positions come first by stored ticks, and at most take rows; indexes
				// below follow this SELECT.
				resultCursor = database.RawQuery("SELECT iId, dtTime, dfNS, dfEW, dfSpeed, iDirection, iStatus, iFixQuality, fDistanceTravelled, iOriginalStatus, strVehicleNumber FROM Positions ORDER BY dtTime ASC LIMIT ?", new string[] { take.ToString() });
				bool moveToFirst = resultCursor.MoveToFirst();
				while (moveToFirst)
				{
					PositionModel position = new PositionModel
					{
						iId = resultCursor.GetInt(0),
						dtTime = new DateTime(resultCursor.GetLong(1)),
						dfNS = resultCursor.GetDouble(2),
						dfEW = resultCursor.GetDouble(3),
						dfSpeed = resultCursor.GetDouble(4),
						iDirection = resultCursor.GetInt(5),
						iStatus = resultCursor.GetInt(6),
						fixQuality = (GPSFixQuality)resultCursor.GetInt(7),
						DistanceTravelled = resultCursor.IsNull(8) ? null : (float?)resultCursor.GetFloat(8),
						//iOriginalStatus will be null if position is logged and not auto-logged
						iOriginalStatus = resultCursor.IsNull(9) ? null : (int?)resultCursor.GetInt(9),
						VehicleNumber = resultCursor.GetString(10)
					};

					// Older rows can lack a vehicle number; the current session's number is used
					// instead, so the value sent may differ from the one at capture time.
					if (String.IsNullOrEmpty(position.VehicleNumber))
					{
						Logger.LogMessage(LogSeverity.Warning, "Position repository. Position has no VehicleNumber, using current VehicleNumber");
						position.VehicleNumber = AppSession.VehicleNumber;
					}
					list.Add(position);
					moveToFirst = resultCursor.MoveToNext();
				}

				return list;
			}
			catch (Exception e)
			{
				Logger.LogException(LogSeverity.Error, "Failed to read from Positions table", e);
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
		/// Deletes position with given ids
		/// </summary>
		/// <param name="positionIds"></param>
		/// <returns></returns>
		public bool Delete(List<int> positionIds)
		{
			// An empty list commits nothing and still reports success.
			bool bSuccess = true;
			if (positionIds.Count > 0)
			{
				try
				{
					//Delete in all, either all of the given positions are deleted, or theres a fail and none are deleted.
					database.BeginTransaction();

					// Positions are keyed by the integer row id, unlike loads and loggings, which
					// use their Guid.
					foreach (int positionId in positionIds)
					{
						database.Delete("Positions", $"iId = ?", new string[] { positionId.ToString() });
					}
					database.SetTransactionSuccessful();
				}
				catch (Exception ex)
				{
					Logger.LogException(LogSeverity.Error, "Failed to delete batch of positions", ex);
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
		/// Delete all stored positions
		/// </summary>
		/// <returns></returns>
		public bool DeleteAll()
		{
			bool bSuccess = true;
			try
			{
				database.BeginTransaction();

				database.Delete("Positions", "", null);
				database.SetTransactionSuccessful();
				
			}
			catch (Exception ex)
			{
				Logger.LogException(LogSeverity.Error, "Failed to delete all positions", ex);
				bSuccess = false;
			}
			finally
			{
				//Should always be called, closes the commit if it wasn't successful.
				database.EndTransaction();
			}
			return bSuccess;
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Takes a position model and covnerts its properties to software readable database "ContentValues", 
		/// ready for insert into the database
		/// </summary>
		/// <param name="position"></param>
		/// <returns></returns>
		private ContentValues GetContentValues(PositionModel position)
		{
			ContentValues values = new ContentValues();
			//position table properties
			values.Put("dtTime", position.dtTime.Ticks);
			values.Put("dfNS", position.dfNS);
			values.Put("dfEW", position.dfEW);
			values.Put("dfSpeed", position.dfSpeed);
			values.Put("iDirection", position.iDirection);
			values.Put("iStatus", position.iStatus);
			values.Put("iFixQuality", (int)position.fixQuality);
			// Null distance and original status are left out, so they read back as NULL.
			if (position.DistanceTravelled != null)
				values.Put("fDistanceTravelled", (float)position.DistanceTravelled);
			//will be null if position is logged and not auto-logged
			if (position.iOriginalStatus != null)
				values.Put("iOriginalStatus", position.iOriginalStatus.Value);
			//Make sure VehicleNumber is not null.
			if (!String.IsNullOrEmpty(position.VehicleNumber))
			{
				values.Put("strVehicleNumber", position.VehicleNumber);
			}
			else
			{
				// An empty or null vehicle number falls back to the session value, so
				// strVehicleNumber is always written.
				values.Put("strVehicleNumber", AppSession.VehicleNumber);
			}
			return values;
		}
		#endregion
	}
}
