using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using CytaRix.Logging;

namespace FenreTor.AppService.PortalServiceConsumer
{
	/// <summary>
	/// Connects to the app portal, which tells the service address and settings of a customer and
	/// offers newer versions of the app. All events are raised on the connecting thread.
	/// </summary>
	public class PortalClient
	{
		public delegate void PortalConnectionResultHandler(PortalResponse response, bool bUpdate);
		public delegate bool NewVersionFoundHandler(string strNewVersion);
		public delegate void UpdateBeginHandler();
		public delegate void UpdateProgressChangedHandler(int iPercentCompleted);
		public delegate void UpdateFinishedHandler(bool bSuccess, string strUpdateFilePath);

		/// <summary>
		/// Raised on every Connect, before the update that the user accepted is downloaded; the
		/// response is null when the portal could not be reached.
		/// </summary>
		public event PortalConnectionResultHandler PortalConnectionResult;

		/// <summary>
		/// The handler answers whether to download the new version, and may block until the user does.
		/// </summary>
		public event NewVersionFoundHandler NewVersionFound;
		public event UpdateBeginHandler UpdateBegin;
		public event UpdateProgressChangedHandler UpdateProgressChanged;
		public event UpdateFinishedHandler UpdateFinished;

		private readonly HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		private readonly string downloadDirectory;
		private readonly ILogger logger;

		/// <summary>
		/// Base address of the portal, ending in a slash.
		/// </summary>
		public string PortalUrl { get; private set; }

		public PortalClient(string portalUrl, string downloadDirectory, ILogger logger)
		{
			PortalUrl = portalUrl;
			this.downloadDirectory = downloadDirectory;
			this.logger = logger;
		}

		/// <summary>
		/// Returns at once; the answer comes through the events.
		/// </summary>
		public void Connect(string customerCode, string packageName, int versionCode)
		{
			Thread thread = new Thread(() => ConnectThread(customerCode, packageName, versionCode));
			thread.Name = "PortalClient.Connect";
			thread.IsBackground = true;
			thread.Start();
		}

		private void ConnectThread(string customerCode, string packageName, int versionCode)
		{
			PortalResponse response = null;
			try
			{
				string xml = httpClient.GetStringAsync($"{PortalUrl}Apps/{Uri.EscapeDataString(packageName)}/Connect?customerCode={Uri.EscapeDataString(customerCode)}&versionCode={versionCode}").Result;
				response = PortalResponse.FromXml(xml);
			}
			catch (Exception ex)
			{
				logger.LogException(LogSeverity.Warning, "Could not connect to the portal " + PortalUrl, ex);
			}

			bool bUpdate = false;
			if (response != null && response.ResultCode == eResultCode.Ok && !string.IsNullOrEmpty(response.NewVersion) && !string.IsNullOrEmpty(response.UpdateUrl) && NewVersionFound != null)
			{
				bUpdate = NewVersionFound(response.NewVersion);
			}

			PortalConnectionResult?.Invoke(response, bUpdate);
			if (bUpdate)
			{
				DownloadUpdate(response.UpdateUrl, Path.Combine(downloadDirectory, packageName + ".apk"));
			}
		}

		private void DownloadUpdate(string updateUrl, string filePath)
		{
			UpdateBegin?.Invoke();
			bool bSuccess = false;
			try
			{
				using (HttpResponseMessage httpResponse = httpClient.GetAsync(updateUrl, HttpCompletionOption.ResponseHeadersRead).Result)
				{
					httpResponse.EnsureSuccessStatusCode();
					long? length = httpResponse.Content.Headers.ContentLength;
					using (Stream input = httpResponse.Content.ReadAsStreamAsync().Result)
					using (FileStream output = File.Create(filePath))
					{
						byte[] buffer = new byte[16384];
						long total = 0;
						int iLastPercent = -1;
						int iRead;
						while ((iRead = input.Read(buffer, 0, buffer.Length)) > 0)
						{
							output.Write(buffer, 0, iRead);
							total += iRead;
							int iPercent = length > 0 ? (int)(total * 100 / length.Value) : 0;
							if (iPercent != iLastPercent)
							{
								iLastPercent = iPercent;
								UpdateProgressChanged?.Invoke(iPercent);
							}
						}
					}
				}
				bSuccess = true;
			}
			catch (Exception ex)
			{
				logger.LogException(LogSeverity.Error, "Could not download the update " + updateUrl, ex);
			}

			UpdateFinished?.Invoke(bSuccess, bSuccess ? filePath : null);
		}
	}
}
