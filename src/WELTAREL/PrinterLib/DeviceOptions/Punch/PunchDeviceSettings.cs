/*
 * Holds punch hole settings for a device: position A, a list of B positions, position C and a hole
 * size, each read and written through a plain property. The constructor sets nothing, so every
 * value stays at its default until it is assigned.
 */
namespace WELTAREL.PrinterLib.DeviceOptions.Punch
{
	using System.Collections.Generic;

	public class PunchDeviceSettings
	{
		private PunchHolePosition punchHolePositionA;
		private List<PunchHolePosition> punchHolePointBList;
        private PunchHolePosition punchHolePositionC;
        private PunchHoleSize punchHoleSize;

		public PunchDeviceSettings()
		{
		}

		public PunchHolePosition PunchHolePositionA
		{
			get { 
				return punchHolePositionA;
			}
			set { 
				punchHolePositionA = value; 
			}
		}

		/// <summary>
		/// The list is stored and returned by reference, so callers that change it change this
		/// object's list.
		/// </summary>
		public List<PunchHolePosition> PunchHolePointBList
		{
			get { 
				return punchHolePointBList; 
			}
			set { 
				punchHolePointBList = value;
			}
		}

        public PunchHolePosition PunchHolePositionC
        {
            get
            {
                return punchHolePositionC;
            }
            set
            {
                punchHolePositionC = value;
            }
        }

        public PunchHoleSize PunchHoleSize
        {
            get
            {
                return punchHoleSize;
            }
            set
            {
                punchHoleSize = value;
            }
        }
	}
}
