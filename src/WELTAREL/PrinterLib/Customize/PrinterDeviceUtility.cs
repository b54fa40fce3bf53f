/*
 * Resolves finisher settings for one device from a PrvOption. Each finisher lookup scans
 * printerDevice.FinisherOptions in order and takes the first entry whose DriverID equals
 * finisherDriverID. When that entry has a DriverName, the name must also equal driverName. Every
 * lookup except GetFinisher also requires the entry's UnitType to equal unitType. The fold,
 * staple, center-erase and punch getters skip the scan and return the device's DefaultSettings
 * when defaultSetting is true. Paper lookups go straight to the device's PaperDefinitions and
 * ignore the finisher fields.
 */
using System;
using CUSTOMIZE16U = WELTAREL.PrinterLib.Customize;

namespace WELTAREL.PrinterLib.Customize
{
	[Serializable]
	public class PrinterDeviceUtility : IPrinterDeviceUtility
	{
		private const string UnknownFinisherDriverName = "Unknown";
		/// <summary>
		/// Matched against FinisherOption.UnitType in every scan except GetFinisher's.
		/// </summary>
		UnitType unitType;
		/// <summary>
		/// When true, the fold, staple, center-erase and punch getters return DefaultSettings, and
		/// GetFinisherName returns the default label. GetFinisher, GetFinisherOption and
		/// FinisherExist ignore it.
		/// </summary>
		bool defaultSetting;
		/// <summary>
		/// Compared only with entries that carry a DriverName. Entries whose DriverName is null
		/// match on ID (and unit type) alone, whatever this holds.
		/// </summary>
		string driverName;
		/// <summary>
		/// Source for every lookup in this class. It stays null after the parameterless
		/// constructor, so any lookup made before PrinterDevice is assigned throws a
		/// NullReferenceException.
		/// </summary>
		PrvOption printerDevice;
		int finisherDriverID;

		/// <summary>
		/// Leaves every field at its default (null device, ID 0, defaultSetting false), so
		/// PrinterDevice and FinisherDriverID must be set before any lookup.
		/// </summary>
		public PrinterDeviceUtility()
		{
		}

		/// <summary>
		/// Constructor of PrinterDeviceUtility
		/// </summary>
		/// <param name="printerDevice">PrinterDevice object</param>
		/// <param name="finisherDriverID">printerDevice FinisherDriverID</param>
		public PrinterDeviceUtility(PrvOption printerDevice, int finisherDriverID
										, UnitType unitType, bool isDefault, string driverName)
		{
			this.printerDevice = printerDevice;
			this.finisherDriverID = finisherDriverID;
			this.unitType = unitType;
			this.defaultSetting = isDefault;
			this.driverName = driverName;
		}

		/// <summary>
		/// PrinterDevice member
		/// </summary>
		public PrvOption PrinterDevice
		{
			get { return printerDevice; }
			set { printerDevice = value; }
		}

		/// <summary>
		/// FinisherDriverID member
		/// </summary>
		public int FinisherDriverID
		{
			get { return finisherDriverID; }
			set { finisherDriverID = value; }
		}

		/// <summary>
		/// Method returns target FinisherOption instance.
		/// </summary>
		/// <returns>FinisherOption object</returns>
		public FinisherOption GetFinisher()
		{
			// Returns this blank instance when no entry matches, so a miss cannot be told apart
			// from a match by checking for null.
			FinisherOption result = new FinisherOption();

			// Unlike GetFinisherOption, this scan ignores unitType. Example: the entries are {ID
			// 3, unit A, no name} then {ID 3, unit B, no name}, and unitType is B. Here the first
			// entry is returned, while GetFinisherOption returns the second.
			foreach (FinisherOption finisher in printerDevice.FinisherOptions)
			{
				// A named entry must match both ID and name. An unnamed entry matches on ID alone.
				if(finisher.DriverName != null)
				{
					if(finisher.DriverID == finisherDriverID && finisher.DriverName == driverName)
					{
						result = finisher;
						break;
					}
				}
				else if(finisher.DriverID == finisherDriverID)
				{
					result = finisher;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Return specific PaperSize instance.
		/// </summary>
		/// <returns>PaperSize</returns>
		public PaperSize GetPaperSize(string paperSizeId)
		{
			// Lookup by paper-size id, independent of the selected finisher.
			return printerDevice.PaperDefinitions.GetPaperSize(paperSizeId);
		}

		/// <summary>
		/// Return specific PaperType instance.
		/// </summary>
		/// <param name="paperTypeId">id of PaperType</param>
		/// <returns>PaperType</returns>
		public PaperType GetPaperType(string paperTypeId)
		{
			return printerDevice.PaperDefinitions.GetPaperType(paperTypeId);
		}

		/// <summary>
		/// Return specific PaperSize instance.
		/// </summary>
		/// <returns>PaperSizeRange</returns>
		public PaperSizeRange GetPaperSizeRange(string paperSizeId)
		{
			return printerDevice.PaperDefinitions.GetPaperSizeRange(paperSizeId);
		}

		/// <summary>
		/// Return TargetFinisher Fold element settings.
		/// </summary>
		/// <returns>Fold</returns>
		public Fold GetFoldSettings()
		{
			// This instance is returned only when the scan finds no matching entry in non-default
			// mode.
			Fold fold = new Fold();
			if(defaultSetting)
			{
				fold = printerDevice.DefaultSettings.Fold;
			}
			else
			{
				foreach (FinisherOption finisher in printerDevice.FinisherOptions)
				{
					if(finisher.DriverName != null)
					{
						// Same ID, unit-type and name test as GetFinisherOption, so both methods
						// settle on the same entry.
						if(finisher.DriverID == finisherDriverID && finisher.UnitType == unitType && finisher.DriverName == driverName)
						{
							fold = finisher.Fold;
							break;
						}
					}
					else if(finisher.DriverID == finisherDriverID && finisher.UnitType == unitType)
					{
						fold = finisher.Fold;
						break;
					}
				}
			}

			return fold;
		}

		/// <summary>
		/// Return TargetFinisher staple element settings.
		/// </summary>
		/// <returns>Staple</returns>
		public Staple GetStapleSettings()
		{
			// Returned unchanged when no entry matches in non-default mode.
			Staple staple = new Staple();
			if(defaultSetting)
			{
				staple = printerDevice.DefaultSettings.Staple;
			}
			else
			{
				foreach (FinisherOption finisher in printerDevice.FinisherOptions)
				{
					if(finisher.DriverName != null)
					{
						if(finisher.DriverID == finisherDriverID && finisher.UnitType == unitType && finisher.DriverName == driverName)
						{
							staple = finisher.Staple;
							break;
						}
					}
					else if(finisher.DriverID == finisherDriverID && finisher.UnitType == unitType)
					{
						staple = finisher.Staple;
						break;
					}
				}
			}

			return staple;
		}

		/// <summary>
		/// Get Center erase setting
		/// </summary>
        public CenterErase GetCenterEraseSettings()
        {
            // Returned unchanged when no entry matches in non-default mode.
            CenterErase centerErase = new CenterErase();
            if (defaultSetting)
            {
                centerErase = printerDevice.DefaultSettings.CenterErase;
            }
            else
            {
                foreach (FinisherOption finisher in printerDevice.FinisherOptions)
                {
                    if (finisher.DriverName != null)
                    {
                        if (finisher.DriverID == finisherDriverID && finisher.UnitType == unitType && finisher.DriverName == driverName)
                        {
                            centerErase = finisher.CenterErase;
                            break;
                        }
                    }
                    else if (finisher.DriverID == finisherDriverID && finisher.UnitType == unitType)
                    {
                        centerErase = finisher.CenterErase;
                        break;
                    }
                }
            }

            return centerErase;
        }

		/// <summary>
		/// Return TargetFinisher punch element.
		/// </summary>
		/// <returns>PunchDefinition array</returns>
		public PunchDefinition[] GetPunchSettings()
		{
			// Unlike the other setting getters, this one starts from null, so a miss in
			// non-default mode returns null rather than an empty array.
			PunchDefinition[] punch = null;
			if(defaultSetting)
			{
				punch = printerDevice.DefaultSettings.Punch;
			}
			else
			{
				foreach (FinisherOption finisher in printerDevice.FinisherOptions)
				{
					if(finisher.DriverName != null)
					{
						if(finisher.DriverID == finisherDriverID && finisher.UnitType == unitType && finisher.DriverName == driverName)
						{
							punch = finisher.Punch;
							break;
						}
					}
					else if(finisher.DriverID == finisherDriverID && finisher.UnitType == unitType)
					{
						punch = finisher.Punch;
						break;
					}
				}
			}

			return punch;
		}

		/// <summary>
		/// Return finisher option fixed values
		/// </summary>
		public FinisherOption GetFinisherOption()
		{
			// Returned when nothing matches. Use FinisherExist to tell a miss from a real entry.
			FinisherOption result = new FinisherOption();
			foreach (FinisherOption finisher in printerDevice.FinisherOptions)
			{
				if(finisher.DriverName != null)
				{
					if(finisher.DriverID == finisherDriverID && finisher.UnitType == unitType && finisher.DriverName == driverName)
					{
						result = finisher;
						break;
					}
				}
				else if(finisher.DriverID == finisherDriverID && finisher.UnitType == unitType)
				{
					result = finisher;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Check whether finisher option setting exists or not for current driver id and unit type
		/// </summary>
		public bool FinisherExist()
		{
			// Same predicate as GetFinisherOption and, like it, ignores defaultSetting. It returns
			// true exactly when that method would return a listed entry.
			foreach (FinisherOption finisher in printerDevice.FinisherOptions)
			{
				if(finisher.DriverName != null)
				{
					if(finisher.DriverID == finisherDriverID && finisher.UnitType == unitType && finisher.DriverName == driverName)
					{
						return true;
					}
				}
				else if(finisher.DriverID == finisherDriverID && finisher.UnitType == unitType)
				{
					return true;
				}

			}
			return false;
		}

		/// <summary>
		/// Returns name of finisher option for this PPD/rule.
		/// Id attribute is returned except for device default.
		/// "Default" is returned only for device default.
		/// </summary>
		public string GetFinisherName()
		{
			// In default mode the fixed default label is returned. Otherwise the Id of the matched
			// entry is returned, or the Id of a blank FinisherOption when nothing matches.
			if (defaultSetting)
			{
				return Strings.ThisPPDHasDefaultSettings;
			}
			else
			{
				return GetFinisherOption().Id;
			}
		}
	}
}
