using System;
using System.Threading;
using ComfortControl;
using ComfortControl.Facade;
using ComfortControl.Facade.ControllerEvents;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ComfortControl
{
	/// <summary>
	// Channels wrapper
	// Preservation of buffered data, offline counting
	/// </summary>
	public sealed class TempDataBuffer
	{
		#region constants

		static readonly int NATIVE_SAMPLE_TIME;
		static readonly int COM_LOSS_ALARM_DELAY;
		static readonly int MAX_TOLERANCE_OFFLINE_VALUES;
		static readonly int TIMER_EXECUTION_JITTER_TOLERANCE;

		// This indicates the actual sample rate when storage delay the controller sample rate slightly is required
		int CONTROLLER_SAMPLE_TIME;

		// These may change with the outer definition and should not be readonly
		static readonly int VALUE_AGE_TOLERANCE_MS;

		// Do not make readonly because parameter has influence on historic messurement
		static readonly float GRADIENT_GROWTH_LIMITATION;

		static TempDataBuffer()
		{
			NATIVE_SAMPLE_TIME = 1000;
			COM_LOSS_ALARM_DELAY = 60000;
			MAX_TOLERANCE_OFFLINE_VALUES = 6;
			TIMER_EXECUTION_JITTER_TOLERANCE = 500;
			VALUE_AGE_TOLERANCE_MS = 20000;
			GRADIENT_GROWTH_LIMITATION = 0.5f;
		}

		#endregion

		#region members

		ITimer t_alarm;
		ITimer t_controlLoop;
		ITimer t_storeDelay;

		// source of the time and the timers
		readonly TimeProvider clock;

		// Value/timestamp buffer and number count of ringly undelivered inValues
		double inBufferTimestamp;
		double inBufferTemp;
		int countOfflineValues;
		bool isConnected;
		double t1;
		double timestamp;

		LeastSquareEstimator tempEstimator;
		LeastSquareEstimator gradEstimator;

		// timer for startup, because time resets after signon
		DateTime startTime;

		DateTime lastTime;
		DateTime lastPush;

		// for Notifiy on real value
		bool realValue;

		IComfort controller;

		bool isStarted;
		bool controllerStarted;

		// If store is actual running
		object lockTimerExecution;
		object lockLSEAccess;

		// last measured temperature
		float lastTemperature;

		#endregion

		#region event related

		// Event controll for timer
		public event TemperatureNotificationEventHandler TemperatureNotification;

		// BLE Communication needs a simple internal notification bypass
		public event TemperatureNotificationEventHandler BLE_Notification;

		#endregion

		#region getter/setter

		public float LastTemperature
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return lastTemperature; }
		}

		DateTime Now
		{
			get { return clock.GetLocalNow().DateTime; }
		}

		static TimeSpan Ms(int milliseconds)
		{
			return TimeSpan.FromMilliseconds(milliseconds);
		}

		#endregion

		#region constructor

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TempDataBuffer(IComfort controller, TimeProvider clock = null)
		{
			this.clock = clock ?? TimeProvider.System;
			CONTROLLER_SAMPLE_TIME = controller.GetSampleTime() > 0 ? controller.GetSampleTime() : NATIVE_SAMPLE_TIME;
			controller.ControlStartedNotification += ControllerStartedHandler;

			lockTimerExecution = new object();
			lockLSEAccess = new object();

			this.controller = controller;

			// Set System Data
			startTime = Now;

			// Minutes in DateTime (see ToMinutes(), don't mind at this time)
			inBufferTimestamp = 0.0;
			inBufferTemp = 0.0;

			tempEstimator = new LeastSquareEstimator(4, 6, 1.08, 5, this.CONTROLLER_SAMPLE_TIME);
			gradEstimator = new LeastSquareEstimator(4, 6, 1.09, 6, this.CONTROLLER_SAMPLE_TIME);

			lastTemperature = 20.0f;
		}

		#endregion

		#region Timing and Connection management

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Start()
		{
			// Control Loop damit der Sample-Counter und der Temperaturnotifier hochzählen 
			isStarted = true;
			this.t_controlLoop = clock.CreateTimer(StoreBufferedTemperature, this, Ms(CONTROLLER_SAMPLE_TIME), Ms(CONTROLLER_SAMPLE_TIME));

			// Now just wait for the signon
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Stop()
		{
			lock(lockTimerExecution)
			{
			isStarted = false;
			controllerStarted = false;

			countOfflineValues = 0;
			isConnected = false;
			inBufferTimestamp = 0.0;
			inBufferTemp = 0.0;

			if(t_alarm != null)
			{
				t_alarm.Dispose();
				t_alarm = null;
			}
			if(t_controlLoop != null)
			{
				t_controlLoop.Dispose();
				t_controlLoop = null;
			}
			if(t_storeDelay != null)
			{
				t_storeDelay.Dispose();
				t_storeDelay = null;
			}

			controller = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetAlarmTimer()
		{
			if(t_storeDelay != null)
			{
				t_storeDelay.Dispose();
				t_storeDelay = null;
			}

			if(t_alarm != null)
			{
				t_alarm.Change(Ms(COM_LOSS_ALARM_DELAY), Timeout.InfiniteTimeSpan);
			}
			else
			{
				t_alarm = clock.CreateTimer(ConnectionLost, null, Ms(COM_LOSS_ALARM_DELAY), Timeout.InfiniteTimeSpan);
			}
		}

		// Delay the first call of StoreBufferedTemperature for one sample time
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StartStorageDelay()
		{
			if(t_storeDelay == null)
			{
				t_storeDelay = clock.CreateTimer(StoreBufferedTemperature, null, Ms(10000 + CONTROLLER_SAMPLE_TIME), Timeout.InfiniteTimeSpan);
			}
			else
			{
				t_storeDelay.Change(Ms(10000 + CONTROLLER_SAMPLE_TIME), Timeout.InfiniteTimeSpan);
			}
		}

		// Time callback handler
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PushNewTempValue(object caller)
		{
			timestamp = inBufferTimestamp;
			t1 = ((Now - startTime).TotalMilliseconds);
			lastTime = Now;

			ConnectionLost(this);
		}

		#endregion

		#region Receiver Interface

		/// <summary>
		/// Store a newly transfiered temperature value
		/// </summary>
		/// <param name="newTemp">Pot temperature</param>
		/// <remarks>
		/// Stores the transfered value into a buffer and push it into the
		/// controller every sample time
		/// </remarks>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StoreNewTemperature(double newTemp)
		{
			lock(lockTimerExecution)
			{
			lastTemperature = (float)newTemp;
			NotifyBLETemperature(lastTemperature);
			if(isStarted == false)
			{
				inBufferTemp = newTemp;
				return;
			}

			this.inBufferTemp = newTemp;
			this.inBufferTimestamp = (Now - startTime).TotalMilliseconds;
			lastTime = Now;

			isConnected = true;
			countOfflineValues = 0;
			if(t_alarm != null)
			{
				t_alarm.Dispose();
				t_alarm = null;
			}

			// delay start with sample time
			if(controllerStarted == false)
				StartStorageDelay();
			}
		}

		#endregion

		#region Sender(s)

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StoreBufferedTemperature(object caller)
		{
			lock(lockTimerExecution)
			{
			if(controller == null || lastTime == default(DateTime))
				return;


			// check whether this is the first sample
			// or whether the very last sample was to far away from now

			// first Value OR (real time exceeds) last received value + limit
			if((lastTime == null) || ((Now - lastTime).TotalMilliseconds > VALUE_AGE_TOLERANCE_MS))
			{
				// if nenough offline counts
				if(countOfflineValues > MAX_TOLERANCE_OFFLINE_VALUES)
				{
					ConnectionLost(null);
					return;
				}

				// temperature value change each 1 min (NTC sensor each 3 min)
				// if one minute delay is missed within COM_LOSS_ALARM_DELAY period

				isConnected = false;
				countOfflineValues++;
			}

			if(countOfflineValues != 0)
				ResetAlarmTimer();

			// Notifier on real value
			if(isConnected)
				NotifyTemperature((float)this.inBufferTemp);

			// check whether this is the first sample
			if(timestamp == 0.0)
			{
				timestamp = inBufferTimestamp;
				t1 = 0.00;
			}

			// feed the sample into the controller
			controller.ControlLoopSupervision((float)this.inBufferTemp, (Now - startTime).TotalMilliseconds, isConnected);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void NotifyTemperature(float temperature)
		{
			// since this is the lowest level, we have to put a notify
			if(TemperatureNotification != null)
				TemperatureNotification(this, new TemperatureNotificationEventArgs(temperature, 0f, entranceValue: realValue));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void NotifyBLETemperature(float temperature)
		{
			if(BLE_Notification != null)
				BLE_Notification(this, new TemperatureNotificationEventArgs(temperature, 0f, entranceValue: realValue));
		}

		#endregion

		#region event handler

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ConnectionLost(object sender)
		{
#if !STRINGS_V2
			controller?.ConnectionLost();
#endif
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ControllerStartedHandler(object sender, EventArgs e)
		{
			controllerStarted = true;
		}

		#endregion

	}
}
