/*
 * Runs a background thread that wakes on a fixed interval, on TriggerSend or on a stop request,
 * and on each pass pushes locally stored positions, material loads, new and finished material
 * loads, material loggings and project changes to the services, unless the session is
 * force-logged-out. Sent records are deleted from the local repositories once a reply arrives, or
 * right after the call for new material loads. Replies for positions and registered material loads
 * come in through the public handlers PositionServiceClient_PositionsSubmitted and
 * ServiceClient_MaterialLoadRegistered. Replies for finished loads, loggings and project changes
 * are counted through Pending, so StopSenderThreadAndWait can wait for them and for the thread to
 * clear its reference.
 */
using Android.Content;
using CytaRix.Logging;
using MobiWinLoco.Services;
using FenreTor.AppService.MaterialLoadServiceConsumer;
using FenreTor.AppService.PositionServiceConsumer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ServiceResponseCode = FenreTor.AppService.MaterialLoadServiceConsumer.ServiceResponseCode;

namespace MobiWinLoco.General
{
	/// <summary>
	/// The sender thread sends update messages to the server module
	/// </summary>
	public class SenderThread
	{
		/// <summary>
		/// Null means no thread is running: StartSenderThread only creates one while it is null,
		/// and the thread sets it back to null when it exits, which StopSenderThreadAndWait polls.
		/// </summary>
		private Thread senderThread;
		private int sendIntervalSeconds;
		/// <summary>
		/// Manual reset, so once stop is requested it stays signalled and is not consumed by a
		/// single wait.
		/// </summary>
		private readonly ManualResetEvent eventStopSenderThread = new ManualResetEvent(false);
		/// <summary>
		/// Auto reset, so each signal wakes exactly one pass, and several TriggerSend calls made
		/// before that pass collapse into one.
		/// </summary>
		private readonly AutoResetEvent eventTriggerSend = new AutoResetEvent(false);
		// Replies to sends that are still to come; the session waits for them before the database closes.
		private int pendingReplies;
		/// <summary>
		/// Starts true, is cleared by any failed position submit or failing reply, and is set again
		/// only when a reply leads to the batch being deleted.
		/// </summary>
		public bool CouldSendLastPositionBatch { get; set; }

		public delegate void SendEventHandler();

		/// <summary>
		/// SendStart fires only when a non-empty position batch is about to be submitted;
		/// SendFinished fires at the end of each position reply that has no transport error.
		/// </summary>
		public event SendEventHandler SendStart;
		public event SendEventHandler SendFinished;

		public delegate void GetVisibleProjectsEventHandler();
		/// <summary>
		/// Static, so it is shared across instances; it is raised after the visible project list
		/// has been fetched and stored.
		/// </summary>
		public static event GetVisibleProjectsEventHandler ProjectListUpdated;

		public SenderThread()
		{
			CouldSendLastPositionBatch = true;
		}

		/// <summary>
		/// On finalization, signals the thread to stop and detaches the position reply handler from
		/// the shared service client.
		/// </summary>
		~SenderThread()
		{
			StopSenderThread();
			AppSession.PositionServiceClient.PositionsWithDeviceIdentifierSubmitted -= new System.EventHandler<FenreTor.AppService.PositionServiceConsumer.SubmitPositionsWithDeviceIdentifierCompletedEventArgs>(PositionServiceClient_PositionsSubmitted);
		}

		/// <summary>
		/// Start the sender thread
		/// </summary>
		/// <param name="sendIntervalSeconds"></param>
		public void StartSenderThread(int sendIntervalSeconds)
		{
			// Repeated starts while a thread is alive are ignored, along with their interval.
			if (senderThread == null)
			{
				// The stop event stays set after a previous stop, so it must be reset here or the
				// new thread would exit after its first pass.
				eventStopSenderThread.Reset();
				this.sendIntervalSeconds = sendIntervalSeconds;
				senderThread = new Thread(SendThread);
				senderThread.Name = "SenderThread.SendThread";
				senderThread.IsBackground = true;
				senderThread.Start();
			}
		}

		/// <summary>
		/// Stop the sender thread
		/// </summary>
		public void StopSenderThread()
		{
			eventStopSenderThread.Set();
		}

		/// <summary>
		/// Stop the sender thread and wait, up to the timeout, until its last pass is done and the
		/// replies to its material-load sends are handled
		/// </summary>
		public void StopSenderThreadAndWait(TimeSpan timeout)
		{
			StopSenderThread();
			// Returns once both conditions hold or the timeout passes, whichever comes first; the
			// result is discarded, so callers cannot tell which happened.
			SpinWait.SpinUntil(() => senderThread == null && Volatile.Read(ref pendingReplies) == 0, timeout);
		}

		/// <summary>
		/// Counts the reply as pending until its callback has run
		/// </summary>
		private Action<T> Pending<T>(Action<T> onReply)
		{
			// The count goes up when the wrapper is built, before the request goes out, so a wait
			// that starts just after the send cannot see zero too early; if the service never
			// calls back, the count stays raised and the wait runs to its timeout.
			Interlocked.Increment(ref pendingReplies);
			return reply =>
			{
				try
				{
					onReply(reply);
				}
				finally
				{
					// The decrement sits in finally so that a throwing callback still releases its
					// count.
					Interlocked.Decrement(ref pendingReplies);
				}
			};
		}

		/// <summary>
		/// Trigger the sender thread to send immediately
		/// </summary>
		public void TriggerSend()
		{
			eventTriggerSend.Set();
		}

		/// <summary>
		/// Function implementing the sender thread
		/// </summary>
		private void SendThread()
		{
			try
			{
				while (true)
				{
					// WaitAny returns 0 for stop, 1 for trigger and WaitTimeout on timeout, so a
					// stop still runs one full pass before exiting; an interval of 30 seconds
					// gives a 30000 ms wait.
					var bStopThread = WaitHandle.WaitAny(new WaitHandle[] { eventStopSenderThread, eventTriggerSend }, sendIntervalSeconds * 1000) == 0;

					// If the pass throws, the break is skipped and the loop waits again; because
					// the stop event stays set, WaitAny returns 0 at once and the pass is retried.
					try
					{
						if (!AppSession.ForceLoggedOut)
						{
							SendPositions();
							SendMaterialLoads();
							SendNewMaterialLoads();
							SendFinishedMaterialLoads();
							SendMaterialLoggings();
							SendProjectChanges();
						}

						// The reference is cleared only after the final pass, so
						// StopSenderThreadAndWait cannot return while the last sends are still
						// being made.
						if (bStopThread)
						{
							senderThread = null;
							break;
						}
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception)
			{
				// After a 5 second pause the reference is cleared first, because StartSenderThread
				// only starts a thread when it is null.
				Thread.Sleep(5000);
				senderThread = null;
				StartSenderThread(sendIntervalSeconds);
			}
		}

		/// <summary>
		/// Send all positions stored in local database
		/// </summary>
		private void SendPositions()
		{
			try
			{
				// The batch size comes from the global settings rather than the fixed 50 used for
				// the other record types.
				List<PositionModel> lstPositions = AppSession.Repositories.Positions.GetPositions(AppSession.GlobalSettings.PositionBatchSize);

				if (lstPositions != null && lstPositions.Count > 0)
				{
					if (SendStart != null)
					{
						SendStart();
					}

					AppSession.PositionServiceClient.SubmitPositionsWithDeviceIdentifier(lstPositions);
				}
			}
			catch (Exception ex)
			{
				AppSession.Logger.LogException(LogSeverity.Error, "Failed to submit positions", ex);
				// The batch stays in the local database, because positions are deleted only by the
				// reply handler.
				CouldSendLastPositionBatch = false;
			}
		}

		/// <summary>
		/// Handles the reply to a position batch. UserState must hold the List&lt;int&gt; of ids
		/// that were submitted, because those ids are deleted on every code except InternalError.
		/// </summary>
		public void PositionServiceClient_PositionsSubmitted(object sender, SubmitPositionsWithDeviceIdentifierCompletedEventArgs e)
		{
			// On a transport error the positions are kept and the early return skips SendFinished.
			if (e.Error != null)
			{
				AppSession.Logger.LogException(LogSeverity.Error, "Failed to submit positions", e.Error);
				CouldSendLastPositionBatch = false;
				return;
			}
			else
			{
				// Unauthorized and InvalidDeviceIdentifier log the user out. Since neither is
				// InternalError, they then fall through to the delete branch, so the batch is still removed
				// locally.
				if (e.Result.ResponseCode == SubmitPositionsResponse.SubmitPositionSuccessCode.Unauthorized)
				{
					AppSession.LogInfo("Could not submit positions. Vehicle is probably inactive");
					CouldSendLastPositionBatch = false;
					AppSession.LoggedIn = false;
				}
				else if (e.Result.ResponseCode == SubmitPositionsResponse.SubmitPositionSuccessCode.InvalidDeviceIdentifier)
				{
					AppSession.LogInfo("Invalid device identifier");
					CouldSendLastPositionBatch = false;
					AppSession.LoggedIn = false;
				}

				// Only InternalError keeps the positions for a retry, and every other code deletes them.
				if (e.Result.ResponseCode == SubmitPositionsResponse.SubmitPositionSuccessCode.InternalError)
				{
					AppSession.Logger.LogMessage(LogSeverity.Error, "Failed to submit positions");
					CouldSendLastPositionBatch = false;
				}
				else
				{
					// The cast throws if UserState is not a List<int>, and a null UserState fails
					// at Count, so the caller of SubmitPositionsWithDeviceIdentifier must supply
					// the id list.
					List<int> submittedPositions = (List<int>)e.UserState;

					AppSession.LogInfo(string.Format("Sent {0} positions to server", submittedPositions.Count));

					AppSession.Repositories.Positions.Delete(submittedPositions);

					CouldSendLastPositionBatch = true;

					// A forced logout is set only while the session is still logged in.
					if (e.Result.ResponseCode == SubmitPositionsResponse.SubmitPositionSuccessCode.VehicleAlreadyActive)
					{
						if (AppSession.LoggedIn)
						{
							AppSession.LogInfo("Forced logout");
							AppSession.ForceLoggedOut = true;
						}
					}
                    else
                    {
						// Reached for every deleting code except VehicleAlreadyActive, including
						// Unauthorized and InvalidDeviceIdentifier; each lookup list is requested
						// only while it is still null, so once a fetch succeeds, later replies
						// skip it.
						if (AppSession.VisibleProjects == null)
						{
							AppSession.MaterialLoadServiceClient.GetVisibleProjects((result) =>
							{
								// A failed or non-Ok reply leaves the list null, so the next
								// position reply requests it again.
								if (result != null && result.Status.Code == ServiceResponseCode.Ok)
								{
									AppSession.VisibleProjects = result.Projects.ToList();

									if (ProjectListUpdated != null)
									{
										ProjectListUpdated();
									}
								}
							});
						}

						if (AppSession.VisibleDistributors == null)
						{
							AppSession.MaterialLoadServiceClient.GetDistributors(
								delegate (VisibleDistributorsResponse response)
								{
									if (response != null && response.Status.Code == ServiceResponseCode.Ok)
									{
										AppSession.VisibleDistributors = response.Distributors.ToList();
									}
								});
						}

						if (AppSession.VisibleDepots == null)
						{
							AppSession.MaterialLoadServiceClient.GetDepots(
								delegate (VisibleDepotsResponse response)
								{
									if (response != null && response.Status.Code == ServiceResponseCode.Ok)
									{
										AppSession.VisibleDepots = response.Depots.ToList();
									}
								});
						}
                    }
				}
			}

			if (SendFinished != null)
			{
				SendFinished();
			}
		}

		/// <summary>
		/// Send all material loads to server
		/// </summary>
		private void SendMaterialLoads()
		{
			try
			{
				// Up to 50 loads are sent one call each; they are deleted only by
				// ServiceClient_MaterialLoadRegistered on success, and these calls are not counted
				// as pending.
				List<MaterialLoadModel> lstMaterialLoads = AppSession.Repositories.MaterialLoads.GetMaterialLoads(50);

				if (lstMaterialLoads != null && lstMaterialLoads.Count > 0)
				{
					foreach (MaterialLoadModel materialLoad in lstMaterialLoads)
					{
						AppSession.PositionServiceClient.RegisterMaterialLoad(materialLoad);
					}
				}
			}
			catch (Exception ex)
			{
				AppSession.Logger.LogException(LogSeverity.Error, "Failed to submit material loads", ex);
			}
		}

		/// <summary>
		/// Send all new material loads to server
		/// </summary>
		private void SendNewMaterialLoads()
		{
			try
			{
				List<FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoadRequest> materialLoadRequests = AppSession.Repositories.MaterialLoadRequests.GetMaterialLoads(50);

				if (materialLoadRequests != null && materialLoadRequests.Count > 0)
				{
					foreach (var materialLoadRequest in materialLoadRequests)
					{
						// This call returns its response directly; a null response ends the loop,
						// leaving this request and the rest stored for a later pass.
						var response = AppSession.MaterialLoadServiceClient.StartMaterialLoad(materialLoadRequest);

						if (response == null)
						{
							break;
						}

						if (response.Status.Code == ServiceResponseCode.Ok)
						{
							AppSession.Logger.LogMessage(LogSeverity.Info, string.Format("Sent new material load {0} to server", materialLoadRequest.Identifier.ToString()));

							// Both the Ok and non-Ok branches delete the request, so one the
							// server rejects is not sent again.
							AppSession.Repositories.MaterialLoadRequests.Delete(new System.Guid[] { materialLoadRequest.Identifier });
						}
						else
						{
							AppSession.Logger.LogMessage(LogSeverity.Info, string.Format("Sent material load {0} to server, but received ok = false. With message: {1}", materialLoadRequest.Identifier, response.Status.Message));

							AppSession.Repositories.MaterialLoadRequests.Delete(new System.Guid[] { materialLoadRequest.Identifier });
						}						
					}
				}
			}
			catch (Exception ex)
			{
				AppSession.Logger.LogException(LogSeverity.Error, "Failed to submit material loads (new type)", ex);
			}
		}

		/// <summary>
		/// Send all finished material loads to server
		/// </summary>
		private void SendFinishedMaterialLoads()
		{
			try
			{
				List<FenreTor.AppService.MaterialLoadServiceConsumer.FinishMaterialLoadRequest> finishRequests = AppSession.Repositories.FinishMaterialLoadRequests.GetFinishMaterialLoads(50);

				if (finishRequests != null && finishRequests.Count > 0)
				{
					foreach (var finishRequest in finishRequests)
					{
						// Each foreach iteration captures its own finishRequest, so each callback
						// logs and deletes its own identifier; a null reply keeps the request for
						// a later pass.
						AppSession.MaterialLoadServiceClient.FinishMaterialLoad(finishRequest, Pending<FinishMaterialLoadResponse>(response =>
						{
							if (response == null)
							{
								return;
							}

							if (response.Status.Code == ServiceResponseCode.Ok)
							{
								AppSession.Logger.LogMessage(LogSeverity.Info, string.Format("Sent finish material load {0} to server", finishRequest.Identifier.ToString()));

								AppSession.Repositories.FinishMaterialLoadRequests.Delete(new System.Guid[] { finishRequest.Identifier });
							}
							else
							{
								AppSession.Logger.LogMessage(LogSeverity.Info, string.Format("Sent finish material load {0} to server, but received ok = false. With message: {1}", finishRequest.Identifier, response.Status.Message));

								AppSession.Repositories.FinishMaterialLoadRequests.Delete(new System.Guid[] { finishRequest.Identifier });
							}
						}));
					}
				}
			}
			catch (Exception ex)
			{
				AppSession.Logger.LogException(LogSeverity.Error, "Failed to submit finished material loads (new type)", ex);
			}
		}

		/// <summary>
		/// Send all material loggings to server
		/// </summary>
		private void SendMaterialLoggings()
		{
			try
			{
				List<FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoggingRequest> materialLoggingRequests = AppSession.Repositories.MaterialLoggingRequests.GetMaterialLoggings(50);

				if (materialLoggingRequests != null && materialLoggingRequests.Count > 0)
				{
					// The whole batch goes in one call, and a non-null reply of any status deletes
					// every identifier in the captured list, while a null reply keeps all of them.
					AppSession.MaterialLoadServiceClient.StartAndFinishMaterialLoad(materialLoggingRequests, Pending<MaterialLoggingResponse>(response =>
					{
						if (response == null)
						{
							return;
						}

						if (response.Status.Code == ServiceResponseCode.Ok)
						{
							AppSession.Logger.LogMessage(LogSeverity.Info, string.Format("Sent {0} material loggings to server", materialLoggingRequests.Count));

							AppSession.Repositories.MaterialLoggingRequests.Delete(materialLoggingRequests.Select(r => r.Identifier).ToList());
						}
						else
						{
							AppSession.Logger.LogMessage(LogSeverity.Info, string.Format("Sent {0} material loggings to server, but received ok = false. With message: {1}", materialLoggingRequests.Count, response.Status.Message));

							AppSession.Repositories.MaterialLoggingRequests.Delete(materialLoggingRequests.Select(r => r.Identifier).ToList());
						}
					}));
				}
			}
			catch (Exception ex)
			{
				AppSession.Logger.LogException(LogSeverity.Error, "Failed to submit material loggings", ex);
			}
		}

		/// <summary>
		/// Send all project change requests to server
		/// </summary>
		private void SendProjectChanges()
		{
			try
			{
				List<ProjectChangeRequest> projectChangeRequests = AppSession.Repositories.ProjectChangeRequests.GetProjectChangeRequests(50);

				if (projectChangeRequests != null && projectChangeRequests.Count > 0)
				{
					foreach (var projectChangeRequest in projectChangeRequests)
					{
						// Each request is sent separately, and any non-null reply deletes it by
						// its integer Id, whatever the status code.
						AppSession.MaterialLoadServiceClient.ProjectChange(projectChangeRequest, projectChangeRequest.VehicleNumber, Pending<ProjectChangeResponse>(response =>
						{
							if (response != null)
							{
								if (response.Status.Code == ServiceResponseCode.Ok)
								{
									AppSession.Logger.LogMessage(LogSeverity.Info, string.Format("Sent project change to server. Project id {0}, vehicle number {1}", projectChangeRequest.ChangeToProjectId, projectChangeRequest.VehicleNumber));

									AppSession.Repositories.ProjectChangeRequests.Delete(new int[] { projectChangeRequest.Id });
								}
								else
								{
									AppSession.Logger.LogMessage(LogSeverity.Info, string.Format("Sent project change to server. Project id {0}, vehicle number {1}. But received {2}. With message: {3}", projectChangeRequest.ChangeToProjectId, projectChangeRequest.VehicleNumber, response.Status.Code, response.Status.Message));

									AppSession.Repositories.ProjectChangeRequests.Delete(new int[] { projectChangeRequest.Id });
								}
							}
						}));
					}
				}
			}
			catch (Exception ex)
			{
				AppSession.Logger.LogException(LogSeverity.Error, "Failed to submit project changes", ex);
			}
		}

		/// <summary>
		/// On success the load is deleted by its id; on failure it is only logged and stays in the
		/// database.
		/// </summary>
		public void ServiceClient_MaterialLoadRegistered(bool bSuccess, int iMaterialLoadId)
		{
			if (bSuccess)
			{
				AppSession.Logger.LogMessage(LogSeverity.Info, string.Format("Sent material load {0} to server", iMaterialLoadId));
				AppSession.Repositories.MaterialLoads.Delete(new int[] { iMaterialLoadId });
			}
			else
			{
				AppSession.Logger.LogMessage(LogSeverity.Info, string.Format("Sent material load {0} to server, but received ok = false", iMaterialLoadId));
			}
		}
	}
}
