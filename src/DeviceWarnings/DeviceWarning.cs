/*
 * Holds one device-simulation warning as plain settable data: the setting that raised it and its
 * text form, a summary, reason and result, and the device page span it covers or a flag marking
 * the whole job.
 */
#region Using directives

using System.Xml.Serialization;
using System.Timers;

using WELTAREL.DeviceSimulation;
using WELTAREL.PreviewDocument;
using WELTAREL.DeviceSimulation.Operators.PrinterFinisher;
using WELTAREL.DeviceSimulation.Operators;

using WELTAREL.PrinterLib;
using WELTAREL.PrinterLib.DeviceOptions;

using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;
#endregion

namespace DeviceWarnings {
	internal class DeviceWarning : IDeviceWarning {
		public DeviceWarning(EDeviceSimulation setting, string settingString, string errorSummary, string reason, string result, bool isEntireJob, uint startPage, uint endPage)
		{
			Setting = setting;
			SettingString = settingString;
			ErrorSummary = errorSummary;
			Reason = reason;
			Result = result;
			IsEntireJob = isEntireJob;
			// Start and end pages are stored as given, with no ordering check between them.
			StartDevicePage = startPage;
			EndDevicePage = endPage;
			// A new warning always starts unvisited; callers change the flag through its public
			// setter.
			IsVisited = false;
		}

		public EDeviceSimulation Setting {
			get;
			set;
		}

		public string ErrorSummary {
			get;
			set;
		}

		public string Reason {
			get;
			set;
		}

		public string Result {
			get;
			set;
		}

		public bool IsEntireJob {
			get;
			set;
		}

		public uint StartDevicePage {
			get;
			set;
		}

		public uint EndDevicePage {
			get;
			set;
		}

		public bool IsVisited {
			get;
			set;
		}

		public string SettingString {
			get;
			set;
		}
	}
}
