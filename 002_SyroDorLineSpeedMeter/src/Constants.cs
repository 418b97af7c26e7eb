/*
 * Holds the program's fixed settings (store file names, web addresses, default timings, SOAP
 * limits and the default window title) in a static partial class, plus three event argument types
 * that carry SOAP progress. SoapInterfacing.PerformSoapCall creates a SoapCallEventArgs before
 * each attempt and a SoapCallCompletedEventArgs when it returns or gives up. WaitBeforeRetrying
 * creates a SoapCallFailedEventArgs once per second of a retry pause. The event arguments only
 * hold values; they run no logic of their own.
 */
using System;
using SyroDor.LineSpeedMeter.Store;


namespace SyroDor.LineSpeedMeter
{
	internal static partial class Constants
	{


		/// <summary>
		/// Store root and sub directory names, then the main data file and a separate backup file
		/// name kept beside it.
		/// </summary>
		internal const string StoreRootDirectory = @"syroDor";
		internal const string StoreSubDirectory = @"LineSpeedMeter";
		internal const string StoreFileName = @"LineSpeedMeter.dat";
		internal const string StoreBackupFileName = @"LastKnownGoodVersion.dat";
		internal const string SoapEndPoint = "http://www.syrodor.example/syroDor/LineSpeed/APISoap/V4.0.1110/LsmSoapApi.asmx";
		/// <summary>
		/// Page addresses containing {0} are composite format strings, so the {0} slot must be
		/// filled before use; the two without {0} can be used as they are.
		/// </summary>
		internal const string ProfilePage = "http://www.syrodor.example/syroDor/LineSpeed/Wizard/?Id={0}";
		internal const string NewUserAndProfilePage = "http://www.syrodor.example/syroDor/LineSpeed/Wizard/?Reason=NewPofile";
		internal const string UseExistingConnectionProfilePage = "http://www.syrodor.example/syroDor/LineSpeed/Wizard/?Id={0}&Reason=UseExisting";
		internal const string CreateNewProfilePage = "http://www.syrodor.example/syroDor/LineSpeed/Wizard/?Id={0}&Reason=NewProfile";
		internal const string HelpOnProfileManagement = "http://www.syrodor.example/syroDor/LineSpeed/Wizard/?Id={0}&Reason=Help";
		internal const string ResultsPage = "http://www.syrodor.example/syroDor/LineSpeed/Results/?Id={0}";
		internal const string DonatePage = "http://www.syrodor.example/syroDor/LineSpeed/Donate/?Id={0}";
		internal const string HelpPage = "http://www.syrodor.example/syroDor/LineSpeed/Resources/Help/Program/?Id={0}";
		internal const string PerceptionResults = "http://www.syrodor.example/syroDor/LineSpeed/Results/?Id={0}&Reason=Perception";
		internal const string PrivacyPage = "http://www.syrodor.example/syroDor/AboutUs/Privacy/?Id={0}";
		internal const string WhoWeArePage = "http://www.syrodor.example/syroDor/AboutUs/?Id={0}";
		internal const string DetailedAnalysisPage = "http://www.syrodor.example/syroDor/LineSpeed/Results/?Id={0}&Reason=DetailedAnalysis";

		internal const int DefaultTestFrequency=12;

		/// <summary>
		/// TimeSpan arguments here are (days, hours, minutes, seconds), so this is 11 minutes, the
		/// DNS values are 15 and 10 minutes, and the first perception check is 30 minutes.
		/// </summary>
		internal static readonly TimeSpan DefaultPeriodAfterStartupFirstSpeedTest = new TimeSpan(0, 0, 11, 00);

		internal static readonly TimeSpan DefaultPeriodAfterStartupFirstDnsTest = new TimeSpan(0, 0, 15, 0);
		internal static readonly TimeSpan DefaultPeriodUntilSubsequentDnsTest = new TimeSpan(0, 0, 10, 0);

		internal static readonly TimeSpan DefaultPeriodAfterStartupFirstPerceptionCheck = new TimeSpan(0, 0, 30, 0);
		internal static readonly TimeSpan DefaultPeriodOfSubsequentDnsTest = new TimeSpan(0, 0, 10, 0);
		/// <summary>
		/// Hours come second, so this is 24 hours, not 24 days.
		/// </summary>
		internal static readonly TimeSpan DefaultPeriodOfSubsequentPerceptionCheck = new TimeSpan(0, 24, 0, 0);
		/// <summary>
		/// One day is 86,400,000 ms, which fits in an int, so the cast loses nothing.
		/// </summary>
		internal static readonly int MillisecondsIn24Hours = (int) new TimeSpan(1, 0, 0, 0).TotalMilliseconds;

		/// <summary>
		/// Ten seconds, giving 10,000 ms; the retry value below gives 30,000 ms.
		/// </summary>
		internal static readonly int SleepPeriodAfterIPAddressChangeNotification = (int)new TimeSpan(0, 0, 0, 10).TotalMilliseconds;
		internal static readonly int RetryAfterIPAddressChangeNotificationFailure = (int)new TimeSpan(0, 0, 0, 30).TotalMilliseconds;

		/// <summary>
		/// Twenty seconds; the retry count and wait period below are also counts and milliseconds.
		/// </summary>
		internal const int SoapTimeoutPeriodMSec = 20000;
		internal const int SoapRetryCount = 2;
		internal const int SoapRetryWaitPeriodMSec = 500;

		internal const string BackgroundImageFileName = @"BackgroundImage.png";
		internal const string TempBackgroundImageFileName = @"BackgroundImageTemp.png";

		/// <summary>
		/// The bracketed tokens are replaced in WindowTitle.GetWindowTitle, with [Version] becoming
		/// major.minor; [Build] is also replaced there but does not appear in this default.
		/// </summary>
		internal const string DefaultWindowTitle = "[Company] [Application] [Version]";

		internal const int ExceptionsCountToTransmit = 10;	// For this start up (forever!)

	}


	/// <summary>
	/// The arguements for the SoapCall event 
	/// </summary>
	public class SoapCallEventArgs : EventArgs
	{
		private int currentAttempt;
		private int totalAttempts;

		/// <summary>
		/// PerformSoapCall passes a 1-based attempt number and the retry count, so with two
		/// attempts the values are 1 of 2, then 2 of 2.
		/// </summary>
		internal SoapCallEventArgs(int currentAttempt, int totalAttempts)
		{
			this.currentAttempt = currentAttempt;
			this.totalAttempts = totalAttempts;
		}

		/// <summary>
		/// The number of the attempt now being attempted
		/// </summary>
		public int CurrentAttempt
		{
			get
			{
				return currentAttempt;
			}
			set
			{
				currentAttempt = value;
			}
		}

		/// <summary>
		/// The total number of attempts that will be made
		/// </summary>
		public int TotalAttempts
		{
			get
			{
				return totalAttempts;
			}
			set
			{
				totalAttempts = value;
			}
		}
	}

	/// <summary>
	/// The arguements for the SoapCallCompleted event 
	/// </summary>
	public class SoapCallCompletedEventArgs : EventArgs
	{
		private bool successful;

		/// <summary>
		/// False is passed when the final attempt fails or any exception other than
		/// TargetInvocationException is caught.
		/// </summary>
		internal SoapCallCompletedEventArgs(bool successful)
		{
			this.successful = successful;
		}


		/// <summary>
		/// True for successful, false if not
		/// </summary>
		public bool Successful
		{
			get
			{
				return successful;
			}
			set
			{
				successful = value;
			}
		}


	}

	/// <summary>
	/// The arguements for the SoapCallFailed event 
	/// </summary>
	public class SoapCallFailedEventArgs : EventArgs
	{
		private int millisecondsRemaining;
		private int totalMilliseconds;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="millisecondsRemaining">The number of miliseconds left before the next attempt</param>
		/// <param name="totalMilliseconds">The total number of miliseconds</param>
		public SoapCallFailedEventArgs(int millisecondsRemaining, int totalMilliseconds)
		{
			this.millisecondsRemaining = millisecondsRemaining;
			this.totalMilliseconds = totalMilliseconds;
		}

		/// <summary>
		/// The number of miliseconds left before the next attempt
		/// </summary>
		public int MillisecondsRemaining
		{
			get
			{
				return millisecondsRemaining;
			}
			set
			{
				millisecondsRemaining = value;
			}
		}

		/// <summary>
		/// The total number of miliseconds
		/// </summary>
		public int TotalMilliseconds
		{
			get
			{
				return totalMilliseconds;
			}
			set
			{
				totalMilliseconds = value;
			}
		}

	}




}
