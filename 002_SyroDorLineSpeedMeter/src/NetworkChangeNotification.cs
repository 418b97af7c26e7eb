/*
 * Listens for network address changes and, after a delay, asks the server for the speed status so
 * it can raise a connection profile confirmation event from the returned parameters. The change
 * handler only arms a one-shot timer, so a burst of notifications keeps pushing the due time back
 * and ends in a single call. The timer callback holds the shared connection between
 * WaitForConnection and FinishedWithConnection. A failed call switches the timer to a periodic
 * retry, and a call that returns parameters stops it. Nothing happens until
 * StartNetworkChangeNotification has been called.
 */
using System;
using System.Globalization;
using System.Threading;

using System.Diagnostics;

namespace SyroDor.LineSpeedMeter
{
    static class NetworkChangeNotification
    {
        internal static void StartNetworkChangeNotification()
        {
            // Each call adds one more subscription, and the handler runs once per address change
            // for every subscription.
            System.Net.NetworkInformation.NetworkChange.NetworkAddressChanged += new System.Net.NetworkInformation.NetworkAddressChangedEventHandler(NetworkAddressChangedCallback);
        }

        private static void NetworkAddressChangedCallback(object sender, EventArgs e)
        {
            // Give the machine some time to refresh its networking config before querying the services.
            timer.Change(Constants.SleepPeriodAfterIPAddressChangeNotification, Timeout.Infinite);

            Trace.WriteLine(string.Format(
                CultureInfo.InvariantCulture,
                "IP address has just changed. Sending call home in {0} secs",
                Constants.SleepPeriodAfterIPAddressChangeNotification / 1000));
        }

        /// <summary>
        /// Created disarmed, with infinite due time and period; only the change handler and
        /// CallHome rearm or stop it, and CallHome runs on a thread-pool thread.
        /// </summary>
        private static Timer timer = new Timer(new TimerCallback(CallHome), null, Timeout.Infinite, Timeout.Infinite);

        private static void CallHome(object state)
        {
            try
            {
                Trace.WriteLine("Doing call home after IP address change");

                TestingEngine.WaitForConnection();

                try
                {
                    SoapInterfacing soapInterfacing = new SoapInterfacing();
                    // Only the user id, version and host info carry data here; the remaining
                    // arguments are nulls or fixed flags.
                    LsmServer.TestingParameters tp = soapInterfacing.GetSpeedStatus(
                        Store.DiskStore.Instance.LineSpeedMeterUserId,
                        Version.GetCurrentVersionForLsmServer(),
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        TestingEngine.GetHostInfo(),
                        false,
                        true);
                    if (tp != null)
                    {
                        // Reached only for a non-null result; a null result leaves the timer as it
                        // was, so after a failure it keeps retrying, but after the first one-shot
                        // call it is not rearmed.
                        timer.Change(Timeout.Infinite, Timeout.Infinite);
                        // Both branches raise the same event and differ only in the first
                        // argument, which passes on the server's flag.
                        if (tp.generalParameters.requestConnectionProfileConfirmationAfterIPChange)
                        {
                            ConnectionProfileConfirmationRequiredEventArgs eventArgs = new ConnectionProfileConfirmationRequiredEventArgs(
                                true,
                                tp.generalParameters.currentConnectionProfileDescription,
                                tp.generalParameters.newConnectionProfileDescription,
                                tp.generalParameters.showUseExistingButtons);

                            TestingEngine.Instance.OnConnectionProfileConfirmationAfterIPChangeRequired(eventArgs);
                        }
                        else
                        {
                            ConnectionProfileConfirmationRequiredEventArgs eventArgs = new ConnectionProfileConfirmationRequiredEventArgs(
                                false,
                                tp.generalParameters.currentConnectionProfileDescription,
                                tp.generalParameters.newConnectionProfileDescription,
                                tp.generalParameters.showUseExistingButtons);

                            TestingEngine.Instance.OnConnectionProfileConfirmationAfterIPChangeRequired(eventArgs);
                        }

                        Trace.WriteLine("Successful call home after IP address change");
                    }
                }
                catch (Exception)
                {
                    // The web exception may come wrapped in a TargetInvocationException or not;
                    // either way nothing escapes this timer callback.
                    timer.Change(Constants.RetryAfterIPAddressChangeNotificationFailure, Constants.RetryAfterIPAddressChangeNotificationFailure);
                    // The timer now repeats at the retry period until a call returns parameters.
                    Trace.WriteLine(string.Format(
                        CultureInfo.InvariantCulture,
                        "IP address change soap call notification failed. Retrying in {0} secs",
                        Constants.RetryAfterIPAddressChangeNotificationFailure / 1000));
                }
            }
            finally
            {
                // Sits in the outer finally, so the connection is released whether the call
                // succeeded, failed or scheduled a retry.
                TestingEngine.FinishedWithConnection();
            }
        }
    }
}
