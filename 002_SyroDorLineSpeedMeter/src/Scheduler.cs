using System;
using System.Threading;
using System.Reflection;

namespace SyroDor.LineSpeedMeter
{
	internal class Scheduler
	{
		Timer uploadDownloadLatencyTimer;
		Timer dnsTimer;
		Timer perceptionTestTimer;
		Timer countDownToNextTestTimer;
		DateTime timeOfLastUIEvent = DateTime.MinValue;
		DateTime timeOfNextSpeedTest;

		static Scheduler instance;

		Scheduler()
		{
		}

		internal static Scheduler Instance
		{
			get 
			{
				if (instance == null)
				{
					instance = new Scheduler();
					instance.SetupSchedules();
				}
				return instance; 
			}
		}

		/// <summary>
		/// Called once from Instance, so TestingEngine must already be able to supply every period
		/// when the scheduler is first touched.
		/// </summary>
		void SetupSchedules()
		{
			//The first upload/download/latency test will not be done immediately in time, but, rather, sometime in
			// the future.
			timeOfNextSpeedTest = DateTime.Now + TestingEngine.Instance.TimeUntilFirstSpeedTest;
			// Speed test timer: first run after TimeUntilFirstSpeedTest, then every
			// TimeUntilSubsequentSpeedTest.
			uploadDownloadLatencyTimer = new Timer(new TimerCallback(UploadDownloadLatencyTestThread), null, TestingEngine.Instance.TimeUntilFirstSpeedTest, TestingEngine.Instance.TimeUntilSubsequentSpeedTest);
			dnsTimer = new Timer(new TimerCallback(DnsTestThread), null, TestingEngine.Instance.TimeUntilFirstDnsTest, TestingEngine.Instance.TimeUntilSubsequentDnsTests);
			perceptionTestTimer = new Timer(new TimerCallback(PerceptionTestThread), null, TestingEngine.Instance.TimeUntilFirstPerceptionCheck, TestingEngine.Instance.TimeUntilSubsequentPerceptionChecks );
			// The state false makes each one-second tick a normal, throttled countdown rather than
			// a forced one.
			countDownToNextTestTimer = new Timer(new TimerCallback(CountDownToNextTestThread), false, (int) new TimeSpan(0,0,1).TotalMilliseconds, (int) new TimeSpan(0,0,1).TotalMilliseconds);
		}

		/// <summary>
		/// Restarts every timer from now using the subsequent periods, so the first-test delays are
		/// not applied again.
		/// </summary>
		internal void ResetSchedules()
		{
			timeOfNextSpeedTest = DateTime.Now + TestingEngine.Instance.TimeUntilSubsequentSpeedTest;
			// The forced countdown runs before the timers change so the UI sees the new time of
			// the next speed test at once.
			CountDownToNextTestThread(true);
			uploadDownloadLatencyTimer.Change(TestingEngine.Instance.TimeUntilSubsequentSpeedTest, TestingEngine.Instance.TimeUntilSubsequentSpeedTest);
			dnsTimer.Change(TestingEngine.Instance.TimeUntilSubsequentDnsTests, TestingEngine.Instance.TimeUntilSubsequentDnsTests);
			perceptionTestTimer.Change(TestingEngine.Instance.TimeUntilSubsequentPerceptionChecks, TestingEngine.Instance.TimeUntilSubsequentPerceptionChecks);
			countDownToNextTestTimer.Change((int)new TimeSpan(0,0,1).TotalMilliseconds, (int)new TimeSpan(0,0,1).TotalMilliseconds);
		}

		void UploadDownloadLatencyTestThread(object state)
		{
			try
			{ 
				// The next test time is moved on before the test runs, so the countdown shows the
				// following test while this one is in progress.
				timeOfNextSpeedTest = DateTime.Now + TestingEngine.Instance.TimeUntilSubsequentSpeedTest;
				CountDownToNextTestThread(true);

				// Every WaitForConnection here is matched by one FinishedWithConnection, on
				// success, in the completion callback, or in each catch.
				TestingEngine.WaitForConnection();
				// The connection is released in UploadDownloadLatencyTestThreadCompleted, not
				// here.
				SpeedTest.Instance.RunTest(new UploadDownloadLatencyCompleted( UploadDownloadLatencyTestThreadCompleted ), false);
			}
			catch (TargetInvocationException)
			{
				// This exception occurs naturally and is usually because the user is shutting down the application.
				// The exception is suppressed and is not treated as an error.
				TestingEngine.FinishedWithConnection();
			}
			catch (Exception e)
			{
				ExceptionLogging.Instance.Log(e);
				TestingEngine.FinishedWithConnection();
			}
		}

		void UploadDownloadLatencyTestThreadCompleted()
		{
			TestingEngine.FinishedWithConnection();
			System.Diagnostics.Trace.WriteLine("Test completed.");
		}
				

		/// <summary>
		/// The state is a boxed bool; the timer passes false and direct calls pass true to bypass
		/// the throttle.
		/// </summary>
		void CountDownToNextTestThread(object forceRunNow)
		{
			// Fire count down event so that the UI / cosumer can see the how long until
			// the next test....
			if (timeOfLastUIEvent == DateTime.MinValue || (bool) forceRunNow)
			{
				TestingEngine.Instance.OnNextTestCountdown( new NextTestCountdownEventArgs(timeOfNextSpeedTest) );
				timeOfLastUIEvent = DateTime.Now;
			}
			else if (timeOfNextSpeedTest - DateTime.Now <= new TimeSpan(0,5,0))
			{
				// If it's 5 minutes or less, do it every second
				TestingEngine.Instance.OnNextTestCountdown( new NextTestCountdownEventArgs(timeOfNextSpeedTest) );
				timeOfLastUIEvent = DateTime.Now;
			}
			else if (DateTime.Now - timeOfLastUIEvent >= new TimeSpan(0,1,0))
			{
				// Else if it's more than 5 minutes, do it every 60 seconds so that anyone not reading the window title
				// knows how long until the next test.  Not detailed clock for the display, but rather, an approximate time down to the minute.
				TestingEngine.Instance.OnNextTestCountdown( new NextTestCountdownEventArgs(timeOfNextSpeedTest) );
				timeOfLastUIEvent = DateTime.Now;		
			}
		}

		/// <summary>
		/// The finally releases the connection whether the lookup succeeds, fails or is cancelled.
		/// </summary>
		void DnsTestThread(object state)
		{
			try
			{
				TestingEngine.WaitForConnection();
				DnsTest.Instance.RunTest();
			}
			catch (TargetInvocationException)
			{
				// This exception occurs naturally and is usually because the user is shutting down the application.
				// The exception is suppressed and is not treated as an error.
			}
			catch (Exception e)
			{
				ExceptionLogging.Instance.Log(e);
			}
			finally
			{
				TestingEngine.FinishedWithConnection();
			}
		}

		void PerceptionTestThread(object state)
		{
			// While a survey is waiting to be completed, the server is not asked again.
			if (! TestingEngine.Instance.IsPerceptionSurveyToBeCompleted)
			{
				try
				{
					TestingEngine.WaitForConnection();
					SoapInterfacing proxy = new SoapInterfacing();
					SyroDor.LineSpeedMeter.LsmServer.PerceptionStatus perceptionStatus = 
						proxy.GetPerceptionStatus(
						TestingEngine.Instance.LineSpeedMeterUserId, 
						Version.GetCurrentVersionForLsmServer(),
						null,
						false);

					if (perceptionStatus != null)
					{
						Store.DiskStore.Instance.NameOfIspAndTechnology = perceptionStatus.nameOfIspAndTechnology;
						MetricCollection metricCollection = new MetricCollection();
						// A null metrics or options array from the server throws here and is
						// logged by the catch below.
						for (int metricCount = 0; metricCount < perceptionStatus.metrics.Length; metricCount++)
						{
							Metric metric = new Metric();
							metric.MetricId = perceptionStatus.metrics[metricCount].metricId;
							metric.Question = perceptionStatus.metrics[metricCount].question;
							OptionCollection optionCollection = new OptionCollection();
							for (int optionCount = 0; optionCount < perceptionStatus.metrics[metricCount].options.Length; optionCount++)
							{
								Option option = new Option();
								option.DisplayOrder = perceptionStatus.metrics[metricCount].options[optionCount].displayOrder;
								option.OptionId = perceptionStatus.metrics[metricCount].options[optionCount].optionId;
								option.Text = perceptionStatus.metrics[metricCount].options[optionCount].text;
								optionCollection.Add(option);
							}
							metric.Options.AddRange(optionCollection);
							metricCollection.Add(metric);
						}
						Store.DiskStore.Instance.Metrics = metricCollection;

						// If it's changed, change it the timer that calls this method.
						if (TestingEngine.Instance.TimeUntilSubsequentPerceptionChecks != new TimeSpan(0,0,0,0,(int) perceptionStatus.periodicCheckForNewPerceptionTimeMSecs))
						{
							Store.DiskStore.Instance.PeriodOfSubsequentPerceptionCheckMSecs = perceptionStatus.periodicCheckForNewPerceptionTimeMSecs;
							// The timer is changed only after the store is updated, because
							// TimeUntilSubsequentPerceptionChecks is read back from that store.
							perceptionTestTimer.Change(TestingEngine.Instance.TimeUntilSubsequentPerceptionChecks, TestingEngine.Instance.TimeUntilSubsequentPerceptionChecks);
						}

						if (perceptionStatus.perceptionStatusEnabled)
						{
							// A negative time to the next survey means a survey is already due.
							if (perceptionStatus.timeToNextSurveyMSecs < 0)
							{
								Store.DiskStore.Instance.ShowPerceptionSurvey = true;
								TestingEngine.Instance.OnPerceptionSurveyToBeCompleted(EventArgs.Empty);
							}
						}
						else
						{
							Store.DiskStore.Instance.ShowPerceptionSurvey = false;
						}

					}
				}
				catch (TargetInvocationException)
				{
					// This exception occurs naturally and is usually because the user is shutting down the application.
					// The exception is suppressed and is not treated as an error.
				}
				catch (Exception e)
				{
					ExceptionLogging.Instance.Log(e);
				}
				finally
				{
					TestingEngine.FinishedWithConnection();
				}
			}
		}
	}
}
