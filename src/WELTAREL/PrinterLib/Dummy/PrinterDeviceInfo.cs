#region Using Directives
using WELTAREL.PrinterLib.Resources.CultureText;

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

using PrintTicketLib;
using PrintTicketLib.Device;
using PrintSettingsData = PrintTicketLib.Device.PrintSettingsData;
using PrintTicketSchema = PrintTicketLib.Device.PrintTicketSchema;

using WELTAREL.PrinterLib.Customize;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib.DeviceOptions.Staple;
#endregion Using Directives

namespace WELTAREL.PrinterLib.Dummy
{
	/// <summary>
	/// Printer Device Info for Dummy 
	/// </summary>
	public class PrinterDeviceInfo : IPrinterDeviceInfo
	{
		#region DefaultDeviceOptionsFile

		/// <summary>
		/// Gets default device options file
		/// </summary>
		/// <returns>default device options file</returns>
		public static string GetDefaultDeviceOptionsFile()
		{
			string strFile = Locale.DeviceOption;	// device options file

			// CodeBase is a file URI that may be escaped, such as spaces written as %20. It is
			// unescaped so that the directory path is usable with the file system.
			String codeBase = Assembly.GetExecutingAssembly().CodeBase;
			UriBuilder uri = new UriBuilder(codeBase);
			string path = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
			return Path.Combine(path, strFile);
		}

		#endregion DefaultDeviceOptionsFile

		#region Private Members

		/// <summary>
		/// device options
		/// </summary>
		private PrvOption m_DeviceOptions;

		/// <summary>
		/// printer info
		/// </summary>
		private PrinterInfo m_PrinterInfo;

		/// <summary>
		/// device trays info list
		/// </summary>
		private List<IPrinterDeviceTrayInfo> m_pntlDeviceInputTrays;

		/// <summary>
		/// device finisher options
		/// </summary>
		private DeviceOptions.IDeviceFinisherOptions m_puFinisherOptions;

		/// <summary>
		/// device options file name
		/// </summary>
		private string m_strDeviceOptionsFile = "";

		/// <summary>
		/// Const of DEFAULT_INPUT_TRAY_NAME
		/// </summary>
		private static string DEFAULT_INPUT_TRAY_NAME = Locale.TrayAutoName;
		/// <summary>
		/// Const of DEFAULT_INTERNAL_PRINTING_INPUT_TRAY_NAME
		/// </summary>
		private static string DEFAULT_INTERNAL_PRINTING_INPUT_TRAY_NAME = Locale.TrayLargeCapacity;

		#endregion Private Members

		#region Constructors and Destructor

		/// <summary>
		/// Initializes a new instance of the PrinterDeviceInfo class
		/// </summary>
		/// <param name="printerInfo">printer info</param>
		/// <param name="deviceOptionsFile">device options file path name</param>
		public PrinterDeviceInfo(PrinterInfo printerInfo, string deviceOptionsFile)
		{
			// Set file name
			m_strDeviceOptionsFile = deviceOptionsFile;

			// The printer name is read on the next lines, so printerInfo must not be null.
			m_PrinterInfo = printerInfo;

			// Retrieve paper definitions and device options
			KMPreviewInterfaceDataLoader.RetrieveHalfPaperData(m_PrinterInfo.CompletePrinterName);
			// These loader calls use only the printer name and come before the device options file
			// is read. A failure in any of them stops construction.
			KMPreviewInterfaceDataLoader.RetrieveCustomPaperTypeData(m_PrinterInfo.CompletePrinterName);

			// Retrieve device input trays
			m_pntlDeviceInputTrays =
				KMPreviewInterfaceDataLoader.RetrieveDeviceTrayData(m_PrinterInfo.CompletePrinterName);

			// Retrieve device finisher options
			m_puFinisherOptions = KMPreviewInterfaceDataLoader.RetrieveDeviceOptions(m_PrinterInfo);

			// Load from device options file
			LoadDeviceOptions();
		}

		#endregion Constructors and Destructor

		#region IPrinterDeviceInfo Members

		/// <summary>
		/// Retrieves the equivalent paper size of the half size of printer driver
		/// </summary>
		/// <param name="halfPaperSizeNamespaceUri">Namespace of half paper size for printer driver</param>
		/// <param name="halfPaperSizeName">Name of half paper size for printer driver</param>
		/// <returns>Equivalent paper size of the half size</returns>
		public PrinterDevicePaperSizeInfo GetEquivalentFullPaperSize(
			string halfPaperSizeNamespaceUri,
			string halfPaperSizeName)
		{
			return KMPreviewInterfaceDataLoader.GetEquivalentFullPaperSize(
				halfPaperSizeNamespaceUri,
				halfPaperSizeName);
		}

		/// <summary>
		/// Gets the device input tray information.
		/// </summary>
		/// <param name="deviceTrayName">Device input tray name</param>
		/// <returns>Found device input tray information.</returns>
		/// <remarks>
		/// When device tray name is the default input tray name,
		/// exchange to the default internal printing input tray name and return.
		/// </remarks>
		public IPrinterDeviceTrayInfo GetDeviceInputTray(string deviceTrayName)
		{
			// The automatic tray has no entry of its own, so it is looked up as the large capacity
			// tray.
			if (deviceTrayName == DEFAULT_INPUT_TRAY_NAME)
			{
				deviceTrayName = DEFAULT_INTERNAL_PRINTING_INPUT_TRAY_NAME;
			}

			IPrinterDeviceTrayInfo printerDeviceTrayInfo = m_pntlDeviceInputTrays.Find(
				delegate(IPrinterDeviceTrayInfo param) { return param.TrayName == deviceTrayName; });

			// An unknown tray name never yields null. A placeholder A4 plain tray with that name
			// is returned instead; sizes are in thousandths of a millimetre, so 210000 x 297000 is
			// 210 x 297 mm.
			IPrinterDeviceTrayInfo ret = printerDeviceTrayInfo != null ? printerDeviceTrayInfo : new PrinterDeviceTrayInfo
			{
				TrayName = deviceTrayName,
				MediaSize = new PrintSettingsData.PageMediaSizeData
				{
					Namespace = KMDef.KMDefNamespace,
					PageMediaSize = KMDef.PageMediaSizeA4,
					PageMediaSizeHeight = 297000,
					PageMediaSizeWidth = 210000
				},
				MediaType = new PrintSettingsData.PageMediaTypeData
				{
					PageMediaType = KMDef.PageMediaTypePlain
				},
				MediaWeight = new PrintSettingsData.JobMediaWeightData
				{
					JobMediaWeight = KMDef.JobMediaWeightSHTE9NN8Micelle
				},
				MediaColor = new PrintSettingsData.JobMediaColorData
				{
					JobMediaColor = KMDef.JobMediaWeightSHTE9NN8Micelle
				},
				MediaPrePunched = new PrintSettingsData.JobMediaPrePunchedData
				{
					JobMediaPrePunchedMode = PrintTicketSchema.JobMediaPrePunchedSchema.EJobMediaPrePunchedOption.Off,
				},
				FeedDirection = new PrintSettingsData.JobFeedDirectionData
				{
					JobFeedDirectionMode = PrintTicketSchema.JobFeedDirectionSchema.EJobFeedDirectionOption.Auto,
				}
			};

			return ret;
		}

		/// <summary>
		/// Retrieves the device PI tray information.
		/// </summary>
		/// <param name="devicePITrayName">Device PI tray name</param>
		/// <returns>Default device PI tray information with the specified tray name.</returns>
		public IPrinterDeviceTrayInfo GetDevicePITray(string devicePITrayName)
		{
			// The tray name is not checked. Every PI tray gets the same A3 Wide description, 297 x
			// 420 mm in thousandths of a millimetre.
			IPrinterDeviceTrayInfo ret = new PrinterDeviceTrayInfo
			{
				TrayName = devicePITrayName,
				MediaSize = new PrintSettingsData.PageMediaSizeData
				{
					Namespace = KMDef.KMDefNamespace,
					PageMediaSize = KMDef.PageMediaSizeA3Wide,
					PageMediaSizeHeight = 420000,
					PageMediaSizeWidth = 297000
				},
				MediaType = new PrintSettingsData.PageMediaTypeData
				{
					PageMediaType = KMDef.PageMediaTypePlain
				},
				MediaWeight = new PrintSettingsData.JobMediaWeightData
				{
					JobMediaWeight = KMDef.JobMediaWeightSHTE9NN8Micelle
				},
				MediaColor = new PrintSettingsData.JobMediaColorData
				{
					JobMediaColor = KMDef.JobMediaWeightSHTE9NN8Micelle
				},
				MediaPrePunched = new PrintSettingsData.JobMediaPrePunchedData
				{
					JobMediaPrePunchedMode = PrintTicketSchema.JobMediaPrePunchedSchema.EJobMediaPrePunchedOption.Off,
				},
				FeedDirection = new PrintSettingsData.JobFeedDirectionData
				{
					JobFeedDirectionMode = PrintTicketSchema.JobFeedDirectionSchema.EJobFeedDirectionOption.Auto,
				}
			};
			return ret;
		}

		/// <summary>
		/// Retrieves the device staple options.
		/// </summary>
		/// <param name="stapleMode">Staple mode for document</param>
		/// <param name="jobFinish">Job finish</param>
		/// <param name="isDefault">is default settings?</param>
		/// <returns>Found device staple options. When environment is not supported, returns null.</returns>
		public IPrinterDeviceStapleInfo GetDeviceStapleInfo(
			EStapleMode stapleMode,
			PrintTicketSchema.JobFinishSchema.EJobFinishOption jobFinish,
			out bool isDefault)
		{
			isDefault = false;

			UnitType unitType = UnitType.OutputUnit;
			// This picks the saddle kit or output tray and sets isDefault. The unitType
			// initializer is overwritten by the out parameter.
			int deviceOptionID = GetEffectiveUnitID(stapleMode, out unitType, out isDefault);

			// An ID of zero means no unit can staple in this mode, which the caller sees as
			// unsupported (null).
			if (deviceOptionID != 0)
			{
				IPrinterDeviceUtility deviceUtility = new PrinterDeviceUtility(
					m_DeviceOptions,
					deviceOptionID,
					unitType,
					isDefault,
					m_PrinterInfo.DriverName);

				return PrinterDeviceStapleInfoFactory.GetStapleInfo(deviceUtility, jobFinish);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Retrieves the device fold options.
		/// </summary>
		/// <param name="foldMode">Fold mode for document</param>
		/// <param name="isDefault">is default settings?</param>
		/// <returns>Found device fold options. When environment is not supported, returns null.</returns>
		public DeviceOptions.Fold.IPrinterDeviceFoldInfo GetDeviceFoldInfo(
			EFoldMode foldMode,
			out bool isDefault)
		{
			isDefault = false;

			UnitType unitType = UnitType.OutputUnit;
			// Folding uses its own search order, which is why it calls GetEffectiveUnitID2 and not
			// the punch overload.
			int deviceOptionID = GetEffectiveUnitID2(foldMode, out unitType, out isDefault);

			if (deviceOptionID != 0)
			{
				IPrinterDeviceUtility deviceUtility = new PrinterDeviceUtility(
					m_DeviceOptions,
					deviceOptionID,
					unitType,
					isDefault,
					m_PrinterInfo.DriverName);

				DeviceOptions.Fold.PrinterDeviceFoldInfoFactory factory = new DeviceOptions.Fold.PrinterDeviceFoldInfoFactory(deviceUtility);

				return factory.GetFoldInfo();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Retrieves the device center erase options.
		/// </summary>
		/// <returns>Found device center erase settings. When environment is not supported, returns null.</returns>
		public DeviceOptions.CenterErase.IPrinterDeviceCenterEraseInfo GetDeviceCenterEraseInfo()
		{
			// With an empty accounting device name, the result depends only on how the provider
			// handles that name.
			return CenterEraseLookup.CenterEraseInfoProvider.GetCenterEraseInfo(GetAccountingDeviceName());
		}

		/// <summary>
		/// Retrieves the device punch options.
		/// </summary>
		/// <param name="foldMode">Fold mode for document</param>
		/// <param name="isDefault">is default settings?</param>
		/// <returns>Found device punch options. When environment is not supported, returns null.</returns>
		public DeviceOptions.Punch.IPrinterDevicePunchInfo GetDevicePunchInfo(
			EFoldMode foldMode,
			out bool isDefault)
		{
			isDefault = false;

			UnitType unitType = UnitType.PunchKit;
			// This call goes to the fold-mode overload, which searches for punch definitions, not
			// fold support.
			int deviceOptionID = GetEffectiveUnitID(foldMode, out unitType, out isDefault);

			if (deviceOptionID != 0)
			{
				IPrinterDeviceUtility deviceUtility = new PrinterDeviceUtility(
					m_DeviceOptions,
					deviceOptionID,
					unitType,
					isDefault,
					m_PrinterInfo.DriverName);

				DeviceOptions.Punch.PrinterDevicePunchInfoFactory factory = new DeviceOptions.Punch.PrinterDevicePunchInfoFactory(deviceUtility);

				return factory.GetPunchInfo();
			}
			else
			{
				return null;
			}

		}

		/// <summary>
		/// Gets the strict feed direction from the media size.
		/// </summary>
		/// <param name="mediaSizeNamespace">The namespace of the media size.</param>
		/// <param name="mediaSizeName">The name of the media size.</param>
		/// <returns>The strict feed direction of the device.</returns>
		public PrintTicketSchema.JobFeedDirectionSchema.EJobFeedDirectionOption
			GetFeedDirectionFromMediaSize(string mediaSizeNamespace, string mediaSizeName)
		{
			string paperSizeID = m_DeviceOptions.PaperDefinitions.GetPaperSizeID(
				mediaSizeNamespace, mediaSizeName);

			// A size missing from the paper definitions, or an empty feed direction table, falls
			// through to Auto.
			if (!string.IsNullOrEmpty(paperSizeID) &&
				m_DeviceOptions.PaperFeedDirections.Length > 0)
			{
				foreach(PaperFeedDirection pd in m_DeviceOptions.PaperFeedDirections)
				{
					// Only the first entry that matches the size counts. A direction other than
					// Auto or LEF is an error, not a reason to fall back.
					if (pd.PaperSize.Equals(paperSizeID))
					{
						switch (pd.FeedDirection)
						{
							case FeedDirection.Auto:
								return PrintTicketSchema.JobFeedDirectionSchema.EJobFeedDirectionOption.Auto;

							case FeedDirection.LEF:
								return PrintTicketSchema.JobFeedDirectionSchema.EJobFeedDirectionOption.LEF;

							// Any other feed direction in the options package throws, instead of
							// being silently mapped.
							default:
								throw new Exception(Locale.ErroFeedDirectionNotMatch);
						}
					}
				}
			}

			// Default
			return PrintTicketSchema.JobFeedDirectionSchema.EJobFeedDirectionOption.Auto;
		}

		/// <summary>
		/// Gets the supported paper sizes.
		/// </summary>
		/// <returns>Supported paper sizes.</returns>
		public PaperSize[] GetSupportedPaperSizes()
		{
			return m_DeviceOptions.PaperDefinitions.PaperSizes;
		}

		/// <summary>
		/// Gets the paper sizes.
		/// </summary>
		/// <param name="paperSizeNamespace">The namespace of the paper size.</param>
		/// <param name="paperSizeName">The name of the paper size.</param>
		/// <returns>Paper size.</returns>
		public PaperSize GetPaperSizeInfo(string paperSizeNamespace, string paperSizeName)
		{
			PaperDefinitions pds = m_DeviceOptions.PaperDefinitions;

			// The ID lookup and the size lookup must use the same PaperDefinitions. An unknown
			// name yields whatever GetPaperSize returns for that ID.
			return m_DeviceOptions.PaperDefinitions.GetPaperSize(
				m_DeviceOptions.PaperDefinitions.GetPaperSizeID(
				paperSizeNamespace, paperSizeName));
		}
		#endregion IPrinterDeviceInfo Members

		#region private

		#region GetEffectiveUnitID

		/// <summary>
		/// Get effective unit ID for Fold
		/// </summary>
		/// <param name="foldMode">Fold mode</param>
		/// <param name="effectiveUnitType">Effective unit type</param>
		/// <param name="isDefault">isDefault</param>
		/// <returns>Effective unit ID</returns>
		private int GetEffectiveUnitID(EFoldMode foldMode, out UnitType effectiveUnitType, out bool isDefault)
		{
			// Z-fold modes look at the Z-fold unit before the punch kit; every other mode looks at
			// the punch kit first. The first unit that has punch definitions wins, whether or not
			// its ID is zero.
			isDefault = false;
			int effectiveUnitID;

			if (foldMode == EFoldMode.ZFold1 || foldMode == EFoldMode.ZFold2)
			{
				// Z-Fold: Z-Fold, Punch

				// Z-Fold
				effectiveUnitID = m_puFinisherOptions.ZFoldUnit;
				effectiveUnitType = UnitType.ZFoldUnit;
				if (PunchExist(effectiveUnitID, effectiveUnitType)) return effectiveUnitID;

				// Punch
				effectiveUnitID = m_puFinisherOptions.PunchKit;
				effectiveUnitType = UnitType.PunchKit;
				if (PunchExist(effectiveUnitID, effectiveUnitType)) return effectiveUnitID;

			}
			else
			{
				// Punch
				effectiveUnitID = m_puFinisherOptions.PunchKit;
				effectiveUnitType = UnitType.PunchKit;
				if (PunchExist(effectiveUnitID, effectiveUnitType)) return effectiveUnitID;

				// Z-Fold
				effectiveUnitID = m_puFinisherOptions.ZFoldUnit;
				effectiveUnitType = UnitType.ZFoldUnit;
				if (PunchExist(effectiveUnitID, effectiveUnitType)) return effectiveUnitID;
			}

			// Reached only when neither unit reports punch settings. effectiveUnitID now holds
			// whichever unit was probed last: the punch kit for Z-fold modes, the Z-fold unit
			// otherwise.
			if (effectiveUnitID != 0)
			{
				// A configured ID whose finisher is not in the device options is still returned,
				// but flagged as default so callers use fallback settings instead of device data.
				if (FinisherExist(effectiveUnitID, effectiveUnitType) == false)
				{
					isDefault = true;	// without setting
					return effectiveUnitID;
				}
			}

			// Zero here means no unit was configured; GetDevicePunchInfo then returns null.
			return effectiveUnitID;
		}

		/// <summary>
		/// Get effective unit ID for Unit
		/// </summary>
		/// <param name="stapleMode">staple mode</param>
		/// <param name="effectiveUnitType">effective unit type</param>
		/// <param name="isDefault">isDefault</param>
		/// <returns>Effective unit ID</returns>
		private int GetEffectiveUnitID(EStapleMode stapleMode, out UnitType effectiveUnitType, out bool isDefault)
		{
			isDefault = false;
			int effectiveUnitID;

			// Saddle
			effectiveUnitID = m_puFinisherOptions.SaddleKit;
			effectiveUnitType = UnitType.SaddleKit;
			// Center stapling is possible only with a saddle kit, so a missing saddle kit ends the
			// search here and the output tray is never tried.
			if (stapleMode == EStapleMode.CenterStapleMode && effectiveUnitID == 0) return 0;
			if (FinisherExist(stapleMode, effectiveUnitID, effectiveUnitType)) return effectiveUnitID;

			// out tray
			effectiveUnitID = m_puFinisherOptions.OutTrayUnit;
			effectiveUnitType = UnitType.OutputUnit;
			if (FinisherExist(stapleMode, effectiveUnitID, effectiveUnitType)) return effectiveUnitID;

			// Only the output tray ID is tested here, because it was the last unit probed.
			if (effectiveUnitID != 0)
			{
				if (FinisherExist(effectiveUnitID, effectiveUnitType) == false)
				{
					isDefault = true;	// without setting
					return effectiveUnitID;
				}
			}

			return effectiveUnitID;
		}

		#endregion GetEffectiveUnitID

		#region GetEffectiveUnitID2

		/// <summary>
		/// Get effective unit ID for fold settings
		/// </summary>
		/// <param name="foldMode">fold mode</param>
		/// <param name="effectiveUnitType">effective unit type</param>
		/// <param name="isDefault">is default settings</param>
		/// <returns>effective unit ID</returns>
		private int GetEffectiveUnitID2(EFoldMode foldMode, out UnitType effectiveUnitType, out bool isDefault)
		{
			// Search order is Z-fold unit, then output tray, then saddle kit; the first unit whose
			// fold settings support the requested mode wins.
			isDefault = false;
			int effectiveUnitID;

			// Z-Fold
			effectiveUnitID = m_puFinisherOptions.ZFoldUnit;
			effectiveUnitType = UnitType.ZFoldUnit;
			if (FinisherExist(foldMode, effectiveUnitID, effectiveUnitType)) return effectiveUnitID;

			// out tray
			effectiveUnitID = m_puFinisherOptions.OutTrayUnit;
			effectiveUnitType = UnitType.OutputUnit;
			if (FinisherExist(foldMode, effectiveUnitID, effectiveUnitType)) return effectiveUnitID;

			// Saddle
			effectiveUnitID = m_puFinisherOptions.SaddleKit;
			effectiveUnitType = UnitType.SaddleKit;
			if (FinisherExist(foldMode, effectiveUnitID, effectiveUnitType)) return effectiveUnitID;

			// Only the saddle kit ID is tested here, because it was the last unit probed; the
			// other two units are not reconsidered.
			if (effectiveUnitID != 0)
			{
				if (FinisherExist(effectiveUnitID, effectiveUnitType) == false)
				{
					isDefault = true;	// without setting
					return effectiveUnitID;
				}
			}

			return effectiveUnitID;
		}

		#endregion GetEffectiveUnitID2

		#region LoadDeviceOptions

		/// <summary>
		/// Loads device options file
		/// </summary>
		private void LoadDeviceOptions()
		{
			ICustomizeReader deviceOptionsFile;
			// A missing file, or an empty path, falls back to the options package installed next
			// to this assembly.
			if (File.Exists(m_strDeviceOptionsFile))
			{
				deviceOptionsFile = CustomizePackage.GetReader(m_strDeviceOptionsFile);
			}
			else
			{
				deviceOptionsFile = CustomizePackage.GetReader(GetDefaultDeviceOptionsFile());
			}

			// This must run before any query method, because they all read m_DeviceOptions. The
			// constructor calls it last, after the loader data is fetched.
			m_DeviceOptions = PrvOptionFactory.Load(deviceOptionsFile.Stream);
		}

		#endregion LoadDeviceOptions

		#region FinisherExist

		/// <summary>
		/// check finisher (device options) unit which is exist or not.
		/// </summary>
		/// <param name="deviceOptionID">device option id</param>
		/// <param name="type">unit type</param>
		/// <returns>true if exist, false if not exist</returns>
		private bool FinisherExist(int deviceOptionID, UnitType type)
		{
			IPrinterDeviceUtility deviceUtility = new PrinterDeviceUtility(
				m_DeviceOptions,
				deviceOptionID,
				type,
				false,
				m_PrinterInfo.DriverName);	// dummy

			return deviceUtility.FinisherExist();
		}

		/// <summary>
		/// check unit which suppoted option or not.
		/// </summary>
		/// <param name="foldMode">fold mode</param>
		/// <param name="deviceOptionID">device option id</param>
		/// <param name="type">unit type</param>
		/// <returns>true if supported, false if not supported</returns>
		private bool FinisherExist(EFoldMode foldMode, int deviceOptionID, UnitType type)
		{
			IPrinterDeviceUtility deviceUtility = new PrinterDeviceUtility(
				m_DeviceOptions,
				deviceOptionID,
				type,
				false,
				m_PrinterInfo.DriverName);	// dummy

			Customize.Fold fold = deviceUtility.GetFoldSettings();
			switch (foldMode)
			{
				// Each mode needs the fold definition the fold info factory registers it from; the
				// In and Out forms, and Z fold 1 and 2, are not checked separately.
				case EFoldMode.TwoFoldIn:
				case EFoldMode.TwoFoldOut:
					// half fold
					return fold.HalfFoldSpecified;

				case EFoldMode.ThreeFoldIn:
				case EFoldMode.ThreeFoldOut:
				case EFoldMode.ZigzagIn:
				case EFoldMode.ZigZagOut:
					// tri fold
					return fold.ThreeFoldSpecified;

				case EFoldMode.ZFold1:
					// z fold
					return fold.ZFoldSpecified;

				case EFoldMode.ZFold2:
					// z fold
					return fold.ZFoldSpecified;
			}

			// dummy
			return false;
		}

		/// <summary>
		/// check unit which suppoted option or not.
		/// </summary>
		/// <param name="stapleMode">staple mode</param>
		/// <param name="deviceOptionID">device option id</param>
		/// <param name="type">unit type</param>
		/// <returns>true if supported, false if not supported</returns>
		private bool FinisherExist(EStapleMode stapleMode, int deviceOptionID, UnitType type)
		{
			IPrinterDeviceUtility deviceUtility = new PrinterDeviceUtility(
				m_DeviceOptions,
				deviceOptionID,
				type,
				false,
				m_PrinterInfo.DriverName);	// dummy

			Customize.Staple staple = deviceUtility.GetStapleSettings();
			switch (stapleMode)
			{
				case EStapleMode.OneStapleMode:
					// one staple
					return staple.OneStapleSpecified;

				case EStapleMode.TwoStapleMode:
					// two staple
					return staple.TwoStapleSpecified;

				// Only one, two and center stapling are recognised; any other mode reports no
				// support, so the search falls through to the next unit.
				case EStapleMode.CenterStapleMode:
					// center staple
					return staple.CenterStapleSpecified;
			}

			// dummy
			return false;
		}

		/// <summary>
		/// check punch unit which suppoted option or not.
		/// </summary>
		/// <param name="deviceOptionID">device option id</param>
		/// <param name="type">unit type</param>
		/// <returns>true if supported, false if not supported</returns>
		private bool PunchExist(int deviceOptionID, UnitType type)
		{
			IPrinterDeviceUtility deviceUtility = new PrinterDeviceUtility(
				m_DeviceOptions,
				deviceOptionID,
				type,
				false,
				m_PrinterInfo.DriverName);	// dummy

			// A unit counts as punch-capable when any punch definition array comes back, even an
			// empty one; only null means no punch.
			Customize.PunchDefinition[] defs = deviceUtility.GetPunchSettings();
			if (defs != null)
				return true;

			return false;
		}

		/// <summary>
		/// Gets accounting device name
		/// </summary>
		/// <returns>accounting device name</returns>
		private string GetAccountingDeviceName()
		{
			return string.Empty;
		}

		#endregion FinisherExist
		#endregion private
	}
}
