using System;
using System.Collections.Generic;

namespace SyroDor.LineSpeedMeter
{
	/// <summary>
	/// A perception metric, comprising a question and its options
	/// </summary>
	[Serializable()]
	public class Metric
	{
		private int metricId;
		private string question;
		/// <summary>
		/// The collection is created with the object and has no setter, so callers fill Options in
		/// place and it is never null.
		/// </summary>
		private OptionCollection options = new OptionCollection();

		/// <summary>
		/// Id of the METRIC
		/// </summary>
		public int MetricId
		{
			get
			{
				return metricId;
			}
			set
			{
				metricId = value;
			}
		}

		/// <summary>
		/// The question for this perception metric
		/// </summary>
		public string Question
		{
			get
			{
				return question;
			}
			set
			{
				question = value;
			}
		}

		/// <summary>
		/// The options for this perception metric
		/// </summary>
		public OptionCollection Options
		{
			get
			{
				// Callers get the live list, so any change they make changes this metric.
				return options;
			}
		}

	}

	/// <summary>
	/// A collection of METRICS
	/// </summary>
	[Serializable()]
	public class MetricCollection : List<Metric>
	{
	}

}
