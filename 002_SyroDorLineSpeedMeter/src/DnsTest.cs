/*
 * Runs periodic DNS lookup timings against a domain list supplied by the server. RunTest first
 * asks the server for status when none has been fetched, times a lookup of each listed domain,
 * then sends the results back in the same status call, whose reply refreshes the enable flag, the
 * domain list and the test period. The single instance keeps the domains and results between runs,
 * and CancelDnsTest stops further lookups and the reporting call.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Xml.Serialization;

using SyroDor.LineSpeedMeter.Comms;
using SyroDor.LineSpeedMeter.LsmServer;
using SyroDor.LineSpeedMeter.Store;

namespace SyroDor.LineSpeedMeter
{
	internal class DnsTest
	{
		static DnsTest instance;
		bool dnsTestEnabled = true;

		bool hasDnsSoapCallBeenMade = false;
		string[] domains;

		DnsResult[] dnsResults;

		bool testCancelled = false;

		DnsTest()
		{
		}

		public static DnsTest Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new DnsTest();
				}
				return instance;
			}
		}

		internal void RunTest()
		{
			testCancelled = false;
			if (! hasDnsSoapCallBeenMade)
			{
				GetDnsStatusSoapCall();
				hasDnsSoapCallBeenMade = true;
			}

			// With no domains yet from a server reply there is nothing to look up, and the call
			// below asks for them again.
			if (dnsTestEnabled && domains != null)
			{
				dnsResults = new DnsResult[domains.Length];
				// After a cancel the remaining slots of the results array stay null.
				for (int domainCount = 0 ; domainCount < domains.Length ; domainCount++)
				{
					if (!testCancelled)
					{
						DnsResult dnsResult = PerformDnsTest(domains[domainCount]);
						dnsResults[domainCount] = dnsResult;
					}
				}
			}
			else
			{
				dnsResults = null;	// To not send previous result
			}

			// This status call both reports this run's results and fetches the domains and
			// settings for the next run.
			if (!testCancelled && dnsTestEnabled)
			{
				GetDnsStatusSoapCall();
			}
		}

		internal void CancelDnsTest()
		{
			testCancelled = true;
		}

		/// <summary>
		/// Sends dnsResults as they stand, null when nothing was tested; a changed period, such as
		/// 600000 ms while the current period is five minutes, is stored and all schedules restart.
		/// </summary>
		private void GetDnsStatusSoapCall()
		{
			SoapInterfacing proxy = new SoapInterfacing();
			DnsStatus dnsStatus = proxy.GetDnsStatus(
				DiskStore.Instance.LineSpeedMeterUserId,
				Version.GetCurrentVersionForLsmServer(),
				dnsResults,
				TestingEngine.GetHostInfo(),
				false);

			if (dnsStatus != null)
			{
				dnsTestEnabled = dnsStatus.dnsTestEnabled;
				domains = dnsStatus.domains;
				if (TestingEngine.Instance.TimeUntilSubsequentDnsTests != new TimeSpan(0,0,0,0,(int) dnsStatus.dnsTestPeriodMSecs))
				{
					Store.DiskStore.Instance.PeriodOfSubsequentDnsTestMSecs = dnsStatus.dnsTestPeriodMSecs;
					Scheduler.Instance.ResetSchedules();
				}
			}
		}

		private DnsResult PerformDnsTest(string domain)
		{
			Trace.WriteLine("Dns test: " + domain);
			DnsResult dnsResult = new DnsResult();
			dnsResult.domain = domain;

			try
			{
				StopWatch sw = new StopWatch();
				sw.Start();
				
				IPHostEntry hostEntry = Dns.GetHostEntry(domain);
				// Only the GetHostEntry call is timed, in stopwatch ticks.
				dnsResult.lookupTickCount = sw.Stop();

				// If the Dns doesn't work, an exception is thrown, so we won't get this far
				// (The input search term might not be a domain name)
				IPAddress[] ips = hostEntry.AddressList;
				if (ips.Length > 0)
				{
					dnsResult.successfulLookup = true;
				}
				else
				{
					dnsResult.lookupTickCount = 0;
					dnsResult.successfulLookup = false;
				}
			}
			catch
			{
				dnsResult.lookupTickCount = 0;
				dnsResult.successfulLookup = false;
			}
			return dnsResult;
		}
	}
}
