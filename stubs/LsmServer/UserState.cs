// Stand-in for the LSM server: what it keeps for one user id while it runs.
using System;
using System.Collections.Generic;
using SyroDor.LineSpeedMeter.LsmServer;

namespace LsmServerStandIn
{
    /// <summary>
    /// The state of one user id (lineSpeedMeterId), kept in memory.
    /// </summary>
    public class UserState
    {
        /// <summary>
        /// The last speeds computed from the results received, -1 while there are none.
        /// </summary>
        public double LastDownloadKBitsPerSec = -1;
        public double LastUploadKBitsPerSec = -1;
        public double LastLatencyMSecs = -1;

        /// <summary>
        /// Set by DisableTesting.
        /// </summary>
        public bool TestsAreDisabled;

        /// <summary>
        /// The ids of the messages acknowledged.
        /// </summary>
        public HashSet<int> AcknowledgedMessages = new HashSet<int>();

        /// <summary>
        /// Until when the new version is put off (DelayGettingNewVersion).
        /// </summary>
        public DateTime NewVersionDelayedUntil = DateTime.MinValue;

        /// <summary>
        /// When the periodic confirmation is asked for again; null until the user confirms.
        /// </summary>
        public DateTime? PeriodicConfirmationDue;

        /// <summary>
        /// The connection recorded for the user (DNS servers and gateways): the first one reported,
        /// kept while a different one is asked about; null before that and after DisableTesting.
        /// </summary>
        public string RecordedConnection;

        /// <summary>
        /// When the next survey is due; null until the user's answers arrive.
        /// </summary>
        public DateTime? NextSurveyDue;

        /// <summary>
        /// The last answers to the survey.
        /// </summary>
        public PerceptionResult LastPerceptionResult;

        /// <summary>
        /// All DNS results received.
        /// </summary>
        public List<DnsResult> DnsResults = new List<DnsResult>();

        /// <summary>
        /// Feedback received, one "name, email: message" each.
        /// </summary>
        public List<string> Feedback = new List<string>();

        /// <summary>
        /// The histories of the last detailed analysis.
        /// </summary>
        public SpeedResult[][] AnalysisDownloads;
        public SpeedResult[][] AnalysisUploads;
    }
}
