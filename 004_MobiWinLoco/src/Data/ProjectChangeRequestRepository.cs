/*
 * Keeps project change requests in the ProjectChangeRequests SQLite table: Insert turns a request
 * into column values, GetProjectChangeRequests reads up to a given number back with the earliest
 * change time first, and the Delete overloads remove rows by iId or all at once. Each method
 * catches its own exceptions, logs them and reports failure by returning false or null instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Database.Sqlite;
using CytaRix.Logging;
using MobiWinLoco.General.Repositories;
using FenreTor.AppService.MaterialLoadServiceConsumer;

namespace MobiWinLoco.Data
{
	public class ProjectChangeRequestRepository : IProjectChangeRequestRepository
	{
		#region Private Class Properties

		private SQLiteDatabase database;
		private ILogger Logger { get; set; }

		#endregion

		#region Constructors

		public ProjectChangeRequestRepository(SQLiteDatabase database, ILogger logger)
		{
			this.database = database;
			Logger = logger;
		}

		
		#endregion

		#region Public Methods

		public bool Insert(ProjectChangeRequest request)
		{
			try
			{
				ContentValues values = GetContentValues(request);

				// InsertOrThrow returns the new row id, or -1 if the insert fails without
				// throwing; both kinds of failure end as false.
				if ((int)database.InsertOrThrow("ProjectChangeRequests", null, values) >= 0)
				{
					return true;
				}
				else
				{
					Logger.LogMessage(LogSeverity.Error, "Failed to insert into ProjectChangeRequests table.");
					return false;
				}

			}
			catch (Exception e)
			{
				Logger.LogException(LogSeverity.Error, "Failed to insert into ProjectChangeRequests table", e);
				return false;
			}
		}

		public List<ProjectChangeRequest> GetProjectChangeRequests(int take)
		{
			ICursor resultCursor = null;
			try
			{
				var list = new List<ProjectChangeRequest>();
				// Columns are read by position, so the table must keep the order iId, change-to
				// project id, change time in ticks, vehicle number; with take 5 the five earliest
				// changes come back.
				resultCursor = database.RawQuery("SELECT * FROM ProjectChangeRequests ORDER BY dtChangeTime ASC LIMIT ?", new string[] { take.ToString() });
				bool moveToFirst = resultCursor.MoveToFirst();
				while (moveToFirst)
				{
					list.Add(new ProjectChangeRequest
					{
						Id = resultCursor.GetInt(0),
						ChangeToProjectId = resultCursor.GetInt(1),
						ChangeTime = new DateTime(resultCursor.GetLong(2)),
						VehicleNumber = resultCursor.GetString(3)
					});

					moveToFirst = resultCursor.MoveToNext();
				}

				return list;
			}
			catch (Exception e)
			{
				Logger.LogException(LogSeverity.Error, "Failed to read from ProjectChangeRequests table", e);
			}
			finally
			{
				if (resultCursor != null)
				{
					resultCursor.Close();
					resultCursor.Dispose();
				}
			}

			// Reached only after an exception; an empty table returns an empty list above, so
			// callers must handle both.
			return null;
		}

		public bool Delete(List<int> projectChangeRequestIds)
		{
			// An empty list returns true without opening a transaction. If any delete throws, the
			// early return still runs the finally block, and EndTransaction without
			// SetTransactionSuccessful rolls back every delete made so far.
			if (projectChangeRequestIds.Count > 0)
			{
				try
				{
					//Delete in all, either all of the given positions are deleted, or theres a fail and none are deleted.
					database.BeginTransaction();

					foreach (int projectChangeRequestId in projectChangeRequestIds)
					{
						database.Delete("ProjectChangeRequests", $"iId = ?", new string[] { projectChangeRequestId.ToString() });
					}
					database.SetTransactionSuccessful();
				}
				catch (Exception ex)
				{
					Logger.LogException(LogSeverity.Error, "Failed to delete batch of project change requests", ex);
					return false;
				}
				finally
				{
					//Should always be called, closes the commit if it wasn't successful.
					database.EndTransaction();
				}
			}

			return true;
		}

		public bool Delete(params int[] projectChangeRequestIds)
		{
			return Delete(projectChangeRequestIds.ToList());
		}

		public bool DeleteAll()
		{
			try
			{
				database.BeginTransaction();

				// An empty where clause with no arguments deletes every row.
				database.Delete("ProjectChangeRequests", "", null);
				database.SetTransactionSuccessful();

			}
			catch (Exception ex)
			{
				Logger.LogException(LogSeverity.Error, "Failed to delete all project change requests", ex);
				return false;
			}
			finally
			{
				//Should always be called, closes the commit if it wasn't successful.
				database.EndTransaction();
			}
			return true;
		}

		#endregion

		#region Private Methods

		private static ContentValues GetContentValues(ProjectChangeRequest model)
		{
			var contentValues = new ContentValues();
			// No iId is put, so the table assigns the id that is later read back and used by
			// Delete; the time goes in as ticks and comes back through new DateTime(ticks),
			// keeping the instant but not its DateTimeKind.
			contentValues.Put("iChangeToProjectId", model.ChangeToProjectId);
			contentValues.Put("dtChangeTime", model.ChangeTime.Ticks);
			contentValues.Put("strVehicleNumber", model.VehicleNumber);
			return contentValues;
		}
		#endregion
	}
}
