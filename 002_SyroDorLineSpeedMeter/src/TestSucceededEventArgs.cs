/*
 * Carries the results of a successful test to event handlers: whether it was manual, the latest
 * download, upload and latency figures, and four SpeedResult arrays. The constructor fills every
 * field. Every property is settable, so a handler can change what later handlers see.
 */
using System;

using SyroDor.LineSpeedMeter;
using SyroDor.LineSpeedMeter.LsmServer;
using SyroDor.LineSpeedMeter.Store;

namespace SyroDor.LineSpeedMeter
{
	public class TestSucceededEventArgs : EventArgs
	{

		private bool manualSpeedTest = false;
		/// <summary>
		/// Nullable, so a figure that was not produced stays null instead of showing as zero. By
		/// their names the units are kilobits per second and milliseconds.
		/// </summary>
		private double? lastDownloadSpeedResultKBitsPerSec = null;
		private double? lastUploadSpeedResultKBitsPerSec = null;
		private double? lastLatencyResultMSecs = null;
		/// <summary>
		/// A plain flag set by the raiser that travels with the upload figure; this class does not
		/// compute it.
		/// </summary>
		private bool uploadResultAffectedByInterferingProcesses = false;
		private SpeedResult[] downloadResult;
		private SpeedResult[] uploadResult;
		private SpeedResult[] parallelDownloadResult;
		private SpeedResult[] parallelUploadResult;

		public TestSucceededEventArgs(
			bool manualSpeedTest,
			double? lastDownloadSpeedResultKBitsPerSec,
			double? lastUploadSpeedResultKBitsPerSec,
			double? lastLatencyResultMSecs,
			bool uploadResultAffectedByInterferingProcesses,
			SpeedResult[] downloadResult,
			SpeedResult[] uploadResult,
			SpeedResult[] parallelDownloadResult,
			SpeedResult[] parallelUploadResult)
		{
			this.manualSpeedTest = manualSpeedTest;
			this.lastDownloadSpeedResultKBitsPerSec = lastDownloadSpeedResultKBitsPerSec;
			this.lastUploadSpeedResultKBitsPerSec = lastUploadSpeedResultKBitsPerSec;
			this.lastLatencyResultMSecs = lastLatencyResultMSecs;
			this.uploadResultAffectedByInterferingProcesses = uploadResultAffectedByInterferingProcesses;
			// The arrays are stored as given, not copied, so changes made to them by the raiser or
			// by any handler are visible everywhere.
			this.downloadResult = downloadResult;
			this.uploadResult = uploadResult;
			this.parallelDownloadResult = parallelDownloadResult;
			this.parallelUploadResult = parallelUploadResult;
		}

		public bool ManualSpeedTest
		{
			get { return manualSpeedTest; }
			set { manualSpeedTest = value; }
		}

		public double? LastDownloadSpeedResultKBitsPerSec
		{
			get { return lastDownloadSpeedResultKBitsPerSec; }
			set { lastDownloadSpeedResultKBitsPerSec = value; }
		}

		public double? LastUploadSpeedResultKBitsPerSec
		{
			get { return lastUploadSpeedResultKBitsPerSec; }
			set { lastUploadSpeedResultKBitsPerSec = value; }
		}

		public double? LastLatencyResultMSecs
		{
			get { return lastLatencyResultMSecs; }
			set { lastLatencyResultMSecs = value; }
		}

		public SpeedResult[] DownloadResult
		{
			get { return downloadResult; }
			set { downloadResult = value; }
		}

		public SpeedResult[] UploadResult
		{
			get { return uploadResult; }
			set { uploadResult = value; }
		}

		public SpeedResult[] ParallelDownloadResult
		{
			get { return parallelDownloadResult; }
			set { parallelDownloadResult = value; }
		}

		public SpeedResult[] ParallelUploadResult
		{
			get { return parallelUploadResult; }
			set { parallelUploadResult = value; }
		}

		public bool UploadResultAffectedByInterferingProcesses
		{
			get { return uploadResultAffectedByInterferingProcesses; }
			set { uploadResultAffectedByInterferingProcesses = value; }
		}
	}
}
