using System;
using System.Collections.Generic;

namespace SyroDor.LineSpeedMeter
{
	/// <summary>
	/// An option that can be chosen for a perception metric
	/// </summary>
	[Serializable()]
	public class Option : IComparable<Option>
	{
		private int optionId;
		private string text;
		private int displayOrder;

		/// <summary>
		/// Id of the OPTION
		/// </summary>
		public int OptionId
		{
			get
			{
				return optionId;
			}
			set
			{
				optionId = value;
			}
		}

		/// <summary>
		/// The order by which this option should be displayed
		/// </summary>
		public int DisplayOrder
		{
			get
			{
				return displayOrder;
			}
			set
			{
				displayOrder = value;
			}
		}


		/// <summary>
		/// The text of this option
		/// </summary>
		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}

		/// <summary>
		/// Returns "text"
		/// </summary>
		/// <returns>Returns the TEXT</returns>
		public override string ToString()
		{
			// Returns null when Text was never set.
			return text;
		}

		/// <summary>
		/// Comparison operator for sorting
		/// </summary>
		/// <param name="other">The object to compare this one to</param>
		public int CompareTo(Option other)
		{
			// Sorting a list with a null entry passes null here and throws, because other is
			// dereferenced without a check. Equal DisplayOrder values compare as 0, and List.Sort
			// is not stable, so their order is not fixed.
			return this.displayOrder.CompareTo(other.displayOrder);
		}
	}

	/// <summary>
	/// A collection of OPTIONS
	/// </summary>
	[Serializable()]
	public class OptionCollection : List<Option>
	{
	}

}
