/*
 * Stores print-driver settings behind the IDriverSetting interface: every property reads or writes
 * one private field with no checks or side effects. Unset values keep C# defaults, so numbers are
 * 0, flags false and the margin array null. PdlAnalyzer hands such an object to ZoomCalculator
 * when the small-character check is on.
 */
using System.Windows;
using DorviVan;

namespace DorviVan
{
	public class DriverSetting : IDriverSetting
	{
		#region --- field ---
		private int iorientation;
		/// <summary>
		/// Size is a struct, so the paper size getters return copies; changing a returned Size does
		/// not alter the stored one.
		/// </summary>
		private Size inputsize;
		private Size outputsize;
		private Size halfsize;
		private Size firstsize;
		private Size lastsize;
		/// <summary>
		/// dbMargin hands out this array itself, so changes a caller makes to its elements are seen
		/// by every other holder.
		/// </summary>
		private double[] margin;		
		private int iresolution;
		private int izoomtype;
		private int izoomvalue;
		private bool bnin1;
		private int iNin;
		private bool bposter;
		private int poster_divnum;
		private bool bbooklet;
		private int booklet_method;
		private bool bbindshift;
		private int ibindshifttype;
		private int ibindposition;
		private int imargin_front;
		private int imargin_back;
		private bool bfcover;
		private int icoverstamp_front;
		private bool covstamp_face_front;
		private bool bbcover;
		private int icoverstamp_back;
		private bool covstamp_face_back;
		private bool bfrontside;
		#endregion --- field ---

		#region -- interface IDriverSetting --

		public int iOrientation
		{
			get
			{
				return iorientation;
			}
			set
			{
				iorientation = value;
			}
		}
		public Size szInputPaper
		{
			get
			{
				return inputsize;
			}
			set
			{
				inputsize = value;
			}
		}
		public Size szOutputPaper
		{
			get
			{
				return outputsize;
			}
			set
			{
				outputsize = value;
			}
		}
		public Size szHalfPaper
		{
			get
			{
				return halfsize;
			}
			set
			{
				halfsize = value;
			}
		}
		public Size szFirstPaper
		{
			get
			{
				return firstsize;
			}
			set
			{
				firstsize = value;
			}
		}
		public Size szLastPaper
		{
			get
			{
				return lastsize;
			}
			set
			{
				lastsize = value;
			}
		}
		public double[] dbMargin
		{
			get
			{
				return margin;
			}
			set
			{
				margin = value;
			}
		}
		public int iResolution
		{
			get
			{
				return iresolution;
			}
			set
			{
				iresolution = value;
			}
		}
		public int iZoomType
		{
			get
			{
				return izoomtype;
			}
			set
			{
				izoomtype = value;
			}
		}
		public int iZoomValue
		{
			get
			{
				return izoomvalue;
			}
			set
			{
				izoomvalue = value;
			}
		}
		public bool bNin1
		{
			get
			{
				return bnin1;
			}
			set
			{
				bnin1 = value;
			}
		}
		/// <summary>
		/// iNin1Type is stored in iNin.
		/// </summary>
		public int iNin1Type
		{
			get
			{
				return iNin;
			}
			set
			{
				iNin = value;
			}
		}
		public bool bPoster
		{
			get
			{
				return bposter;
			}
			set
			{
				bposter = value;
			}
		}
		/// <summary>
		/// iPosterType is stored in poster_divnum.
		/// </summary>
		public int iPosterType
		{
			get
			{
				return poster_divnum;
			}
			set
			{
				poster_divnum = value;
			}
		}
		public bool bBooklet
		{
			get
			{
				return bbooklet;
			}
			set
			{
				bbooklet = value;
			}
		}
		/// <summary>
		/// iBookletType is stored in booklet_method.
		/// </summary>
		public int iBookletType
		{
			get
			{
				return booklet_method;
			}
			set
			{
				booklet_method = value;
			}
		}
		public bool bBindShift
		{
			get
			{
				return bbindshift;
			}
			set
			{
				bbindshift = value;
			}
		}
		public int iBindShiftType
		{
			get
			{
				return ibindshifttype;
			}
			set
			{
				ibindshifttype = value;
			}
		}
		public int iBindPosition
		{
			get
			{
				return ibindposition;
			}
			set
			{
				ibindposition = value;
			}
		}
		/// <summary>
		/// The front and back shift values are stored in imargin_front and imargin_back.
		/// </summary>
		public int iFrontShiftValue
		{
			get
			{
				return imargin_front;
			}
			set
			{
				imargin_front = value;
			}
		}
		public int iBackShiftValue
		{
			get
			{
				return imargin_back;
			}
			set
			{
				imargin_back = value;
			}
		}
		public bool bFCover
		{
			get
			{
				return bfcover;
			}
			set
			{
				bfcover = value;
			}
		}
		/// <summary>
		/// The front cover type and page flag are stored in icoverstamp_front and
		/// covstamp_face_front; the back cover ones below use icoverstamp_back and
		/// covstamp_face_back.
		/// </summary>
		public int iFCoverType
		{
			get
			{
				return icoverstamp_front;
			}
			set
			{
				icoverstamp_front = value;
			}
		}
		public bool bFCoverPage
		{
			get
			{
				return covstamp_face_front;
			}
			set
			{
				covstamp_face_front = value;
			}
		}
		public bool bBCover
		{
			get
			{
				return bbcover;
			}
			set
			{
				bbcover = value;
			}
		}
		public int iBCoverType
		{
			get
			{
				return icoverstamp_back;
			}
			set
			{
				icoverstamp_back = value;
			}
		}
		public bool bBCoverPage
		{
			get
			{
				return covstamp_face_back;
			}
			set
			{
				covstamp_face_back = value;
			}
		}
		/// <summary>
		/// bFrontSide is stored in bfrontside; like every setter here it touches no other field.
		/// </summary>
		public bool bFrontSide
		{
			get
			{
				return bfrontside;
			}
			set
			{
				bfrontside = value;
			}
		}
		#endregion --interface IDriverSetting --
	}
}
