using System;

namespace WELTAREL.PrinterLib.DeviceOptions.Staple
{
	/// <summary>
	/// RawStaplePosition (type)
	/// </summary>
	public struct RawStaplePosition
	{
		/// <summary>
		/// Gets the TYPE
		/// </summary>
		public EStapleOrientationType OrientationType { get; private set; }

		/// <summary>
		/// Gets the ORIENTATION
		/// </summary>
		public double OrientationAngle { get; private set; }

		/// <summary>
		/// Gets the VALUE OF A
		/// </summary>
		public RawStaplePoint FirstPoint { get; private set; }

		/// <summary>
		/// Gets the VALUE OF B
		/// </summary>
		public RawStaplePoint SecondPoint { get; private set; }

		/// <summary>
		/// Gets the VALUE OF C
		/// </summary>
		public RawStaplePoint ThirdPoint { get; private set; }

		/// <summary>
		/// Constructor of a Raw Staple Position
		/// </summary>
		/// <param name="a">For Raw Staple Point A</param>
		/// <param name="b">For Raw Staple Point B</param>
		/// <param name="c">For Raw Staple Point C</param>
		/// <param name="orientationType">For Orientation Type</param>
		/// <param name="orientationAngle">For Orientation Angle</param>
		public RawStaplePosition(RawStaplePoint a, RawStaplePoint b, RawStaplePoint c, EStapleOrientationType orientationType, double orientationAngle)
			: this()
		{
			// The struct constructor chains to this() so that all auto-properties are assigned
			// before they are set here.
			OrientationType = orientationType;
			OrientationAngle = orientationAngle;
			FirstPoint = a;
			SecondPoint = b;
			ThirdPoint = c;
		}
	}
}
