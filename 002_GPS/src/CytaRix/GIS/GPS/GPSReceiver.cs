/*
 * Runs a receiver's lifecycle around one lock. Open creates a stop event, calls OpenSource and
 * starts a background watch thread; Close calls CloseSource, signals the event and clears the
 * state. A null stop event means closed, so fixes and connection changes that arrive then are
 * dropped. Handlers of all three events run under the lock: for fixes on the source's thread, and
 * for timeouts and dead-reckoning repeats on the watch thread.
 */
using System;
using System.Threading;
using CytaRix.Logging;

namespace CytaRix.GIS.GPS
{
	public delegate void GPSDataReceivedEventHandler(GPSReceiver gpsReceiver, GPSReading gpsReading);

	public delegate void GPSStateChangedEventHandler(GPSReceiver gpsReceiver);

	/// <summary>
	/// Base of the receivers; a subclass hands each fix to OnReadingReceived and its connection state
	/// to SetConnected. Every fix is raised as GPSDataReceivedUnfiltered; GPSDataReceived gets the
	/// fixes more than MaxPositionInterval seconds after the last one it got (0: every fix). While
	/// open, it reports not working once no fix came for PositionTimeoutMilliseconds, and gives the
	/// latest reading again as dead reckoning at the current time whenever GPSDataReceived got
	/// nothing for SendLatestPositionInterval seconds (0: never). Nothing is raised after Close.
	/// </summary>
	public abstract class GPSReceiver
	{
		/// <summary>
		/// The watch thread wakes at this interval, so a timeout or a due repeat can be noticed up
		/// to about 100 ms late.
		/// </summary>
		private const int WatchIntervalMilliseconds = 100;
		private readonly object sync = new object();
		private readonly PositionFilter positionFilter = new PositionFilter();
		private ManualResetEvent eventStopWatch;
		private DateTime lastFixTimeUtc;
		/// <summary>
		/// Time of the last GPSDataReceived, real or repeated. Open resets it, so the first repeat
		/// comes at least SendLatestPositionInterval seconds after opening.
		/// </summary>
		private DateTime lastDataReceivedTimeUtc;

		public event GPSDataReceivedEventHandler GPSDataReceived;
		public event GPSDataReceivedEventHandler GPSDataReceivedUnfiltered;
		public event GPSStateChangedEventHandler GPSStateChanged;

		public ILogger Logger { get; set; }
		public bool IsConnected { get; private set; }
		public bool IsWorking { get; private set; }
		public GPSReading CurrentReading { get; private set; }
		public int PositionTimeoutMilliseconds { get; set; }
		public int SendLatestPositionInterval { get; set; }

		public int MaxPositionInterval
		{
			// Reads .Value, so this relies on the constructor having set the filter's value to 0
			// first.
			get { return (int)this.positionFilter.AllowedTimeDiffSeconds.Value; }
			set { this.positionFilter.AllowedTimeDiffSeconds = value; }
		}

		protected GPSReceiver()
		{
			this.MaxPositionInterval = 0;
		}

		protected abstract void OpenSource();

		protected abstract void CloseSource();

		public void Open()
		{
			lock (this.sync)
			{
				if (this.eventStopWatch != null)
				{
					return;
				}

				this.eventStopWatch = new ManualResetEvent(false);
				this.lastDataReceivedTimeUtc = DateTime.UtcNow;
				this.OpenSource();
				Thread watchThread = new Thread(this.WatchThread);
				watchThread.Name = "GPSReceiver.WatchThread";
				watchThread.IsBackground = true;
				// Each thread gets its own event object. After a Close and a quick reopen, the old
				// thread still sees its own signaled event and exits rather than running beside
				// the new one.
				watchThread.Start(this.eventStopWatch);
			}
		}

		public void Close()
		{
			lock (this.sync)
			{
				if (this.eventStopWatch == null)
				{
					return;
				}

				// A fix that arrives from a source thread during Close waits for the lock and is
				// then dropped by the null check.
				this.CloseSource();
				this.eventStopWatch.Set();
				this.eventStopWatch = null;
				this.IsConnected = false;
				this.IsWorking = false;
			}
		}

		protected void SetConnected(bool connected)
		{
			lock (this.sync)
			{
				if (this.eventStopWatch != null && this.IsConnected != connected)
				{
					this.IsConnected = connected;
					this.LogInfo(connected ? "GPS connected." : "GPS disconnected.");
					this.RaiseGPSStateChanged();
				}
			}
		}

		protected void OnReadingReceived(GPSReading gpsReading)
		{
			lock (this.sync)
			{
				if (this.eventStopWatch == null)
				{
					return;
				}

				this.CurrentReading = gpsReading;
				this.lastFixTimeUtc = DateTime.UtcNow;
				if (!this.IsWorking)
				{
					this.IsWorking = true;
					this.LogInfo("GPS delivers positions.");
					this.RaiseGPSStateChanged();
				}

				GPSDataReceivedEventHandler handler = this.GPSDataReceivedUnfiltered;
				if (handler != null)
				{
					handler(this, gpsReading);
				}

				// A non-null result from FilterPosition means the fix passes. The reading raised
				// is still the original gpsReading.
				if (this.positionFilter.FilterPosition(gpsReading, false) != null)
				{
					this.RaiseGPSDataReceived(gpsReading);
				}
			}
		}

		private void WatchThread(object eventStop)
		{
			ManualResetEvent eventStopThisWatch = (ManualResetEvent)eventStop;
			while (!eventStopThisWatch.WaitOne(WatchIntervalMilliseconds))
			{
				lock (this.sync)
				{
					DateTime utcNow = DateTime.UtcNow;
					// Checks the stop signal again after taking the lock, because Close may have
					// signaled while this thread was waiting for the lock.
					if (eventStopThisWatch.WaitOne(0))
					{
						break;
					}

					// For example, with PositionTimeoutMilliseconds at 5000 and the last fix 5100
					// ms ago, IsWorking drops once and stays false until the next fix arrives.
					if (this.IsWorking && (utcNow - this.lastFixTimeUtc).TotalMilliseconds > this.PositionTimeoutMilliseconds)
					{
						this.IsWorking = false;
						this.LogInfo(string.Format("No GPS position for {0} ms.", this.PositionTimeoutMilliseconds));
						this.RaiseGPSStateChanged();
					}

					if (this.CurrentReading != null && this.SendLatestPositionInterval > 0
					    && (utcNow - this.lastDataReceivedTimeUtc).TotalSeconds >= this.SendLatestPositionInterval)
					{
						// RaiseGPSDataReceived resets lastDataReceivedTimeUtc, so with an interval
						// of 10 s a silent source yields one copy every 10 s. The copy bypasses
						// both the filter and the unfiltered event.
						this.RaiseGPSDataReceived(this.CurrentReading.CopyAsDr(utcNow));
					}
				}
			}
		}

		private void RaiseGPSDataReceived(GPSReading gpsReading)
		{
			this.lastDataReceivedTimeUtc = DateTime.UtcNow;
			GPSDataReceivedEventHandler handler = this.GPSDataReceived;
			if (handler != null)
			{
				handler(this, gpsReading);
			}
		}

		private void RaiseGPSStateChanged()
		{
			GPSStateChangedEventHandler handler = this.GPSStateChanged;
			if (handler != null)
			{
				handler(this);
			}
		}

		private void LogInfo(string message)
		{
			if (this.Logger != null)
			{
				this.Logger.LogMessage(LogSeverity.Info, message);
			}
		}
	}
}
