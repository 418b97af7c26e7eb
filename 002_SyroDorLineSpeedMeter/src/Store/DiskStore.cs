/*
 * Holds the meter's saved settings and state in one lazily created object, written with
 * BinaryFormatter to a file under the machine-wide application data folder. The Instance getter
 * loads that file once. If the main file cannot be read it falls back to a backup copy, and with
 * no file at all it starts from the field defaults. Every property setter and SetCustomSetting go
 * through ChangeMade, which rewrites the whole file, so each assignment costs one file write. A
 * failed write clears canSave, which stops all later saves, and CanWriteToDiskStore reports that
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using SyroDor.LineSpeedMeter;
using SyroDor.LineSpeedMeter.LsmServer;

namespace SyroDor.LineSpeedMeter.Store
{
	/// <summary>
	/// Thrown for load, save and directory failures of the store, with the underlying error kept as
	/// the inner exception where there is one.
	/// </summary>
	internal class DiskStoreException : Exception
	{
		internal DiskStoreException(String message) : base(message)
		{
		}

		internal DiskStoreException(String message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// BinaryFormatter writes every instance field, canSave included, but not the static instance.
	/// </summary>
	[Serializable]
	internal class DiskStore : IDisposable
	{
		private String lineSpeedMeterUserId;

		/// <summary>
		/// The periods are kept as whole milliseconds, and the cast drops any fractional part of
		/// the TimeSpan defaults.
		/// </summary>
		private long periodAfterStartupFirstSpeedTestMSecs =
		   (long)Constants.DefaultPeriodAfterStartupFirstSpeedTest.TotalMilliseconds;
		private long periodAfterStartupFirstDnsTestMSecs =
		   (long)Constants.DefaultPeriodAfterStartupFirstDnsTest.TotalMilliseconds;
		private long periodAfterStartupFirstPerceptionCheckMSecs =
		   (long)Constants.DefaultPeriodAfterStartupFirstPerceptionCheck.TotalMilliseconds;
		private long periodOfSubsequentDnsTestMSecs =
		   (long)Constants.DefaultPeriodOfSubsequentDnsTest.TotalMilliseconds;
		private long periodOfSubsequentPerceptionCheckMSecs =
		   (long)Constants.DefaultPeriodOfSubsequentPerceptionCheck.TotalMilliseconds;

		private Version version;
		private String windowTitle = String.Empty;
		/// <summary>
		/// Messages and Metrics are handed out by reference, so changes made inside these
		/// collections are not written until something calls ChangeMade.
		/// </summary>
		private MessageCollection messages = new MessageCollection();
		private bool disableProfilePageButton = false;
		private bool disableResultsPageButton = false;
		private bool hideLogWindow = true;
		private bool hideDetailedAnalysisWindow = true;
		private bool disableManualTestButton = false;
		private bool showPerceptionSurvey = false;
		/// <summary>
		/// Kept privately as a list; the property below only ever hands out or takes in copies.
		/// </summary>
		private List<int> serverScheduledTestTimeOfDayMSecs = new List<int>();
		private MetricCollection metrics = new MetricCollection();
		private int testFrequency = Constants.DefaultTestFrequency;
		private String nameOfIspAndTechnology = String.Empty;
		private int soapTimeoutPeriodMSecs = Constants.SoapTimeoutPeriodMSec;
		private int soapRetryCount = Constants.SoapRetryCount;
		private int soapRetryWaitPeriodMSecs = Constants.SoapRetryWaitPeriodMSec;
		private String newVersionMessage = String.Empty;
		private String newVersionDownloadUri = String.Empty;
		private bool requestPeriodicConnectionProfileConfirmation = false;
		private String currentConnectionProfileDescription = String.Empty;
		private String proxyServer = String.Empty;
		private int? proxyPort = null;
		private String userProvidedBrowserFile = String.Empty;
		private bool hasVeryFirstTestBeenRun = false;
		/// <summary>
		/// Maps setting names to the string values given to SetCustomSetting.
		/// </summary>
		private Hashtable clientDefinedSettings = new Hashtable();

		private static DiskStore instance;
		/// <summary>
		/// A failed Save sets this to false, and Save then does nothing, since the flag is only
		/// reset when Instance first loads.
		/// </summary>
		private bool canSave = true;

		private DiskStore() {
		}

		internal static DiskStore Instance
		{
			get {
				if (instance == null) {
					// The assignment must come before ChangeMade. Save serializes
					// DiskStore.Instance, which now returns this object instead of entering Load
					// again.
					instance = Load();
					// attempt to save if we have successfully reloaded the end-user configuration
					instance.canSave = true;
					// Writes the loaded or default state straight back, so a first run creates the
					// file and a file that was saved with canSave false gets saving enabled again.
					instance.ChangeMade();
				}
				return instance;
			}
		}

		internal String LineSpeedMeterUserId
		{
			get { return lineSpeedMeterUserId; }
			set {
				lineSpeedMeterUserId = value;
				ChangeMade();
			}
		}

		internal long PeriodAfterStartupFirstSpeedTestMSecs
		{
			get { return periodAfterStartupFirstSpeedTestMSecs; }
			set {
				periodAfterStartupFirstSpeedTestMSecs = value;
				ChangeMade();
			}
		}

		internal long PeriodAfterStartupFirstPerceptionCheckMSecs
		{
			get { return periodAfterStartupFirstPerceptionCheckMSecs; }
			set {
				periodAfterStartupFirstPerceptionCheckMSecs = value;
				ChangeMade();
			}
		}
		internal long PeriodAfterStartupFirstDnsTestMSecs
		{
			get { return periodAfterStartupFirstDnsTestMSecs; }
			set {
				periodAfterStartupFirstDnsTestMSecs = value;
				ChangeMade();
			}
		}
		internal long PeriodOfSubsequentPerceptionCheckMSecs
		{
			get { return periodOfSubsequentPerceptionCheckMSecs; }
			set {
				periodOfSubsequentPerceptionCheckMSecs = value;
				ChangeMade();
			}
		}
		internal long PeriodOfSubsequentDnsTestMSecs
		{
			get { return periodOfSubsequentDnsTestMSecs; }
			set {
				periodOfSubsequentDnsTestMSecs = value;
				ChangeMade();
			}
		}

		internal Version Version
		{
			get { return version; }
			set {
				version = value;
				ChangeMade();
			}
		}

		internal String WindowTitle
		{
			get { return windowTitle; }
			set {
				windowTitle = value;
				ChangeMade();
			}
		}

		internal MessageCollection Messages
		{
			get { return messages; }
			set {
				messages = value;
				ChangeMade();
			}
		}

		internal bool DisableProfilePageButton
		{
			get { return disableProfilePageButton; }
			set {
				disableProfilePageButton = value;
				ChangeMade();
			}
		}

		internal bool DisableResultsPageButton
		{
			get { return disableResultsPageButton; }
			set {
				disableResultsPageButton = value;
				ChangeMade();
			}
		}

		internal bool HideLogWindow
		{
			get { return hideLogWindow; }
			set {
				hideLogWindow = value;
				ChangeMade();
			}
		}
		internal bool HideDetailedAnalysisWindow
		{
			get { return hideDetailedAnalysisWindow; }
			set {
				hideDetailedAnalysisWindow = value;
				ChangeMade();
			}
		}
		internal bool DisableManualTestButton
		{
			get { return disableManualTestButton; }
			set {
				disableManualTestButton = value;
				ChangeMade();
			}
		}

		internal bool ShowPerceptionSurvey
		{
			get { return showPerceptionSurvey; }
			set {
				showPerceptionSurvey = value;
				ChangeMade();
			}
		}

		internal int[] ServerScheduledTestTimeOfDayMSecs
		{
			// Returns a new array each time, so editing it does not change the store.
			get { return serverScheduledTestTimeOfDayMSecs.ToArray(); }
			set {
				serverScheduledTestTimeOfDayMSecs.Clear();
				// A null value leaves the list empty rather than failing.
				if (value != null) {
					for (int i = 0; i < value.Length; i++) {
						serverScheduledTestTimeOfDayMSecs.Add(value[i]);
					}
				}
				ChangeMade();
			}
		}

		internal MetricCollection Metrics
		{
			get { return metrics; }
			set {
				metrics = value;
				ChangeMade();
			}
		}

		internal int TestFrequency
		{
			get { return testFrequency; }
			set {
				testFrequency = value;
				ChangeMade();
			}
		}

		internal String NameOfIspAndTechnology
		{
			get { return nameOfIspAndTechnology; }
			set {
				nameOfIspAndTechnology = value;
				ChangeMade();
			}
		}

		internal int SoapTimeoutPeriodMSecs
		{
			// A stored 0 counts as unset and yields the constant instead.
			get { return (soapTimeoutPeriodMSecs == 0 ? Constants.SoapTimeoutPeriodMSec : soapTimeoutPeriodMSecs); }
			set {
				soapTimeoutPeriodMSecs = value;
				ChangeMade();
			}
		}

		internal int SoapRetryCount
		{
			get { return soapRetryCount; }
			set {
				soapRetryCount = value;
				ChangeMade();
			}
		}

		internal int SoapRetryWaitPeriodMSecs
		{
			get { return soapRetryWaitPeriodMSecs; }
			set {
				soapRetryWaitPeriodMSecs = value;
				ChangeMade();
			}
		}
		internal String NewVersionMessage
		{
			get { return newVersionMessage; }
			set {
				newVersionMessage = value;
				ChangeMade();
			}
		}
		internal String NewVersionDownloadUri
		{
			get { return newVersionDownloadUri; }
			set {
				newVersionDownloadUri = value;
				ChangeMade();
			}
		}
		internal bool RequestPeriodicConnectionProfileConfirmation
		{
			get { return requestPeriodicConnectionProfileConfirmation; }
			set {
				requestPeriodicConnectionProfileConfirmation = value;
				ChangeMade();
			}
		}
		internal String CurrentConnectionProfileDescription
		{
			get { return currentConnectionProfileDescription; }
			set {
				currentConnectionProfileDescription = value;
				ChangeMade();
			}
		}
		internal String ProxyServer
		{
			get { return proxyServer; }
			set {
				proxyServer = value;
				ChangeMade();
			}
		}
		internal int? ProxyPort
		{
			get { return proxyPort; }
			set {
				proxyPort = value;
				ChangeMade();
			}
		}
		internal String UserProvidedBrowserFile
		{
			get { return userProvidedBrowserFile; }
			set {
				userProvidedBrowserFile = value;
				ChangeMade();
			}
		}
		public bool HasVeryFirstTestBeenRun
		{
			get { return hasVeryFirstTestBeenRun; }
			set {
				hasVeryFirstTestBeenRun = value;
				ChangeMade();
			}
		}

		internal String GetCustomSetting(String name)
		{
			// A missing name gives an empty string, the same result as a setting stored as empty.
			if (clientDefinedSettings.ContainsKey(name)) {
				return clientDefinedSettings[name].ToString();
			}
			return String.Empty;
		}

		internal void SetCustomSetting(String name, String value)
		{
			// The indexer adds a new name or replaces the value of an existing one.
			clientDefinedSettings[name] = value;
			ChangeMade();
		}

		/**
		* <summary>Indicates if tried to save when last config change was made</summary>
		**/
		internal bool CanWriteToDiskStore()
		{
			return canSave;
		}

		private static DiskStore Load()
		{
			String storePath = GetStoreFile();

			if (File.Exists(storePath)) {
				try {
					DiskStore result = Load(storePath);
					try {
						// The backup is refreshed only after the main file has loaded, so it
						// always holds a copy that could be read.
						CreateBackupFile();
					} catch {
						// The store itself loaded; a backup that cannot be written keeps the older one
					}
					return result;
				} catch {
					// Something wrong trying to load the main store, see if we can reload the backup
					String backupPath = GetStoreBackupFile();
					// Reached when the main file exists but cannot be read or is not a DiskStore.
					if (File.Exists(backupPath)) {
						try {
							return Load(backupPath);
						} catch (Exception e) {
							throw new DiskStoreException("Could not load the data store file since both the main store and the backup are corrupted", e);
						}
					} else {
						throw new DiskStoreException("Could not load the data store file and no backup exists");
					}
				}
			}
			// With no main file the backup is not consulted; the store starts from field defaults.
			return new DiskStore();
		}

		private static DiskStore Load(String filename)
		{
			try {
				// If the file disappears between the caller's check and here, defaults are
				// returned instead of an error.
				if (File.Exists(filename)) {
					using (Stream stream = File.Open(filename, FileMode.Open, FileAccess.Read)) {
						BinaryFormatter formatter = new BinaryFormatter();
						// Only the types a store holds may be made from the file
						formatter.Binder = new DetailedAnalysis.ResultsBinder();
						return (DiskStore)formatter.Deserialize(stream);
					}
				}

				return new DiskStore();
			} catch (Exception e) {
				// Any failure, including a rejected type or a failed cast, is wrapped so that the
				// outer Load can catch it and try the backup.
				throw new DiskStoreException("Could not load the Line Speed Meter data store", e);
			}
		}

		private void Save()
		{
			if (canSave) {
				// Makes Save calls from different threads on this object write the file one at a
				// time.
				lock (this) {
					String storePath = GetStoreFile();
					try {
						// FileMode.Create replaces the previous file. The backup made at load time
						// is what Load turns to if this file later cannot be read.
						Stream stream = File.Open(storePath, FileMode.Create, FileAccess.Write);
						BinaryFormatter formatter = new BinaryFormatter();
						formatter.Serialize(stream, DiskStore.Instance);
						stream.Close();
					} catch (UnauthorizedAccessException e) {
						// Can happen if user does not have admin privileges
						// Fail silently
						canSave = false;
						new DiskStoreException("Could not save the Line Speed Meter data store to " + storePath, e);
						// An access failure is only logged. The setter returns normally, and later
						// saves are skipped.
						ExceptionLogging.Instance.Log(e);
					} catch (Exception e) {
						// Any other failure disables saving and is rethrown, so the setter that
						// triggered it throws after its field has already been changed.
						canSave = false;
						throw new DiskStoreException("Could not save the Line Speed Meter data store to " + storePath, e);
					}
				}
			}
		}

		internal static String GetStorePath()
		{
			String storePath = String.Empty;
			try {
				// CommonApplicationData is shared by all users of the machine, not per user.
				String commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				String subDir = Path.Combine(Constants.StoreRootDirectory, Constants.StoreSubDirectory);
				storePath = Path.Combine(commonAppDataPath, subDir);
				// The directory is created on demand, so any call that builds a store path may
				// create it.
				if (!Directory.Exists(storePath)) {
					Directory.CreateDirectory(storePath);
				}
				return storePath;
			} catch (Exception e) {
				// storePath is still empty here if the failure came before it was built.
				throw new DiskStoreException(String.Format(CultureInfo.InvariantCulture, "Cannot create the directory {0}", storePath), e);
			}
		}

		internal String GetDiskStoreFile()
		{
			return GetStoreFile();
		}

		/// <summary>
		/// Each call goes through GetStorePath, so the directory is checked, and created if needed,
		/// every time.
		/// </summary>
		private static String GetStoreFile()
		{
			return Path.Combine(GetStorePath(), Constants.StoreFileName);
		}

		private static String GetStoreBackupFile()
		{
			return Path.Combine(GetStorePath(), Constants.StoreBackupFileName);
		}

		private static void CreateBackupFile()
		{
			// Overwrite is true, so the previous backup is replaced.
			File.Copy(GetStoreFile(), GetStoreBackupFile(), true);
		}

		/// <summary>
		/// Callers that change the Messages or Metrics collections in place call this to get the
		/// changes written.
		/// </summary>
		internal void ChangeMade()
		{
			Save();
		}

		public void Dispose()
		{
		}
	}

}
