using System.Collections.Generic;

namespace SyroDor.LineSpeedMeter
{
	/// <summary>
	/// Contains a perception answer, comprising a Metric and an Option
	/// </summary>
	public class Perception
	{
		private Metric metric;
		private Option option;

		/// <summary>
		/// The METRIC element
		/// </summary>
		public Metric Metric
		{
			get
			{
				return metric;
			}
			set
			{
				metric = value;
			}
		}
		/// <summary>
		/// The OPTION element
		/// </summary>
		
		public Option Option
		{
			get
			{
				return option;
			}
			set
			{
				option = value;
			}
		}
	}

	public class PerceptionCollection : List<Perception>
	{
	}

	/// <summary>
	/// Contains a perception result, comprising a PERCEPTION collection and the time to next
	/// a perception check should be performed
	/// </summary>
	public class PerceptionResult
	{
		/// <summary>
		/// Created up front with no setter, so Perceptions is never null and is filled in place.
		/// </summary>
		private PerceptionCollection perceptions = new PerceptionCollection();
		/// <summary>
		/// This is in milliseconds, as the name says, and long so that periods over about 24.8 days
		/// do not overflow.
		/// </summary>
		private long timeToNextSurveyMSecs;

		/// <summary>
		/// The PERCEPTIONS element
		/// </summary>
		public PerceptionCollection Perceptions
		{
			get
			{
				return perceptions;
			}
		}

		/// <summary>
		/// The TIMETONEXTSURVEYMSECS element
		/// </summary>
		public long TimeToNextSurveyMSecs
		{
			get
			{
				return timeToNextSurveyMSecs;
			}
			set
			{
				timeToNextSurveyMSecs = value;
			}
		}

	}

	public class PerceptionResultCollection : List<PerceptionResult>
	{
	}

}
