using System;

namespace WELTAREL.PrinterLib
{
	/// <summary>
	/// Staple edge length range in minimum and maximum
	/// </summary>
	public class StapleEdgeLengthRange
	{
		#region Member

		/// <summary>
		/// The flags record whether each bound was supplied, because 0 cannot signal "unset" for a
		/// ulong length.
		/// </summary>
		private ulong maxStapleEdgeLength;
		private ulong minStapleEdgeLength;
		private bool isMaxStapleEdgeLengthSet;
		private bool isMinStapleEdgeLengthSet;

		#endregion Member

		#region Property accessor elements

		/// <summary>
		/// The maximum staple edge length in micrometers
		/// </summary>
		public ulong MaxStapleEdgeLength
		{
			get
			{
				return this.maxStapleEdgeLength;
			}
		}

		/// <summary>
		/// The minimum staple edge length in micrometers
		/// </summary>
		public ulong MinStapleEdgeLength
		{
			get
			{
				return this.minStapleEdgeLength;
			}
		}

		/// <summary>
		/// A flag indicating whether MaxStapleEdgeLength is set
		/// </summary>
		public bool MaxStapleEdgeLengthSet
		{
			get
			{
				return this.isMaxStapleEdgeLengthSet;
			}
		}

		/// <summary>
		/// A flag indicating whether MinStapleEdgeLength is set
		/// </summary>
		public bool MinStapleEdgeLengthSet
		{
			get
			{
				return this.isMinStapleEdgeLengthSet;
			}
		}

		#endregion Property accessor elements

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="minStapleEdgeLength">The minimum staple edge length in micrometers</param>
		/// <param name="isminStapleEdgeLengthSet">A flag indicating whether MinStapleEdgeLength is set</param>
		/// <param name="maxStapleEdgeLength">The maximum staple edge length in micrometers</param>
		/// <param name="ismaxStapleEdgeLengthSet">A flag indicating whether MaxStapleEdgeLength is set</param>
		public StapleEdgeLengthRange(ulong minStapleEdgeLength, bool isminStapleEdgeLengthSet, ulong maxStapleEdgeLength, bool ismaxStapleEdgeLengthSet)
		{
			this.maxStapleEdgeLength = maxStapleEdgeLength;
			this.minStapleEdgeLength = minStapleEdgeLength;
			this.isMaxStapleEdgeLengthSet = ismaxStapleEdgeLengthSet;
			this.isMinStapleEdgeLengthSet = isminStapleEdgeLengthSet;
		}

		/// <summary>
		/// Override Object's GetHashCode()
		/// </summary>
		public override int GetHashCode()
		{
			// Equals is not overridden, so this hash does not change equality; XOR makes swapped
			// min and max values hash the same.
			return minStapleEdgeLength.GetHashCode() ^ maxStapleEdgeLength.GetHashCode();
		}
	}
}
