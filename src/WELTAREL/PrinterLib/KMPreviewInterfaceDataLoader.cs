/*
 * Loads a driver data library from LibraryPath at run time, queries it for tray, custom paper
 * type, half-size paper, finisher and display-name lists, and converts the unmanaged results into
 * managed objects. Each query loads and initialises the library for a printer, asks once with a
 * null buffer for the needed size, allocates that many bytes, asks again to fill them, reads a
 * header and its record array, frees both, then finalises and unloads the library. The library
 * handle, its path and two lookup lists are static and shared by every caller. LibraryPath must
 * therefore be set first, and the custom and half-paper lists must be loaded before the lookups
 * that read them.
 */
using System.Collections.Generic;
using System.IO;

using WELTAREL.PrinterLib.DeviceOptions;
using WELTAREL.PrinterLib.Native;
using WELTAREL.PrinterLib.PrinterStatus;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using DevModeStructs;

namespace WELTAREL.PrinterLib
{
	public class KMPreviewInterfaceDataLoader
	{
		/// <summary>
		/// Takes the first key of PRE_PRINTED_PAGE_PREFIX found anywhere in fullName and returns
		/// that key's namespace as prefix. It then removes as many characters as the key is long,
		/// counting from the start of fullName. When several keys match, dictionary enumeration
		/// order decides which one wins. If no key matches, prefix is empty and option is fullName
		/// unchanged.
		/// </summary>
		private static void SplitDeviceOptionName(string fullName, out string prefix, out string option)
		{
			prefix = "";
			option = fullName;
			foreach (string prefixItem in PRE_PRINTED_PAGE_PREFIX.Keys)
			{
				if (fullName.Contains(prefixItem))
				{
					prefix = PRE_PRINTED_PAGE_PREFIX[prefixItem];
					option = fullName.Remove(0, prefixItem.Length);
					break;
				}
			}
		}

		/// <summary>
		/// Used as the custom media type converter. It first maps a registered size list name to a
		/// driver option, then splits the result into a namespace and a short name.
		/// </summary>
		private static void GetDeviceOptionName(string fullName, out string prefix, out string area)
		{
			string drivername = "";
			drivername = ConvertPaperSizeName(fullName);
			SplitDeviceOptionName(drivername, out prefix, out area);
		}

		/// <summary>
		/// Only names that contain the registered size list marker and do not end in the Medium or
		/// Large suffixes are converted. The number after the marker selects a customPaperList
		/// entry by ListNo. A name ending in the large marker takes that entry's Option2, and any
		/// other name takes its Option. If the name is not converted, or no entry matches, the
		/// input is returned unchanged.
		/// </summary>
		private static string ConvertPaperSizeName(string input)
		{
			string sizename = input;
			if (input.Contains(ElementNames.RegisteredSizeList()) && !input.EndsWith(ElementNames.Medium()) && !input.EndsWith(ElementNames.Large()))
			{
				int sizenumber = 0;
				bool large = false;
				int startnumber = input.IndexOf(ElementNames.RegisteredSizeList()) + ElementNames.RegisteredSizeList().Length;
				int startlength = 1;
				// The substring grows one character at a time for as long as it parses. For the
				// marker followed by "12A", it parses "1", then "12", fails on "12A", steps back
				// to length 2 and parses again, giving 12. If the digits run to the end of the
				// string, the loop stops at its bound and keeps the last parsed value. If no digit
				// follows the marker, parsing the empty string again leaves 0.
				while ((startnumber + startlength - 1) < input.Length)
				{
					if (int.TryParse(input.Substring(startnumber, startlength), out sizenumber))
					{
						startlength++;
						continue;
					}
					else
					{
						startlength--;
						int.TryParse(input.Substring(startnumber, startlength), out sizenumber);
						break;
					}
				}

				if (input.EndsWith(ElementNames.LargeMarker()))
				{
					large = true;
				}

				// Reads the list filled by RetrieveCustomPaperTypeData, so while that list is
				// empty every name passes through unchanged.
				foreach (IPrinterDeviceCustomPaperTypeInfo item in customPaperList)
				{
					if (item.ListNo == sizenumber)
					{
						if (large == true)
						{
							sizename = item.Option2;
							break;
						}
						else
						{
							sizename = item.Option;
							break;
						}
					}
				}
			}
			return sizename;
		}

		// Calls the option query function of the loaded driver data library.
		private static int CallOptionGuiOut([MarshalAs(UnmanagedType.LPTStr)] string pszPrinterName, uint dwFuncID, IntPtr pOutput)
		{
			// Returns -1 when no library is loaded, so the callers' check for a positive size
			// skips all further work.
			int result = -1;
			if (dllptr != IntPtr.Zero)
			{
				// The entry is looked up again on every call, so it always belongs to whichever
				// library InitializeLibrary loaded last.
				IntPtr Queryptr = NativeKernel32.GetProcAddress(dllptr, ElementNames.CallOptionGuiOutEntry());
				DriverQueryDelegate Query = (DriverQueryDelegate)Marshal.GetDelegateForFunctionPointer(Queryptr, typeof(DriverQueryDelegate));
				result = Query(pszPrinterName, dwFuncID, pOutput);
			}
			return result;
		}

		/// <summary>
		/// Maps each option name prefix to the namespace that SplitDeviceOptionName reports for
		/// names carrying that prefix.
		/// </summary>
		private static Dictionary<string, string> PRE_PRINTED_PAGE_PREFIX = new Dictionary<string, string>()
		{
			{ ElementNames.OptionPrefix1(), ElementNames.OptionNamespace1() },
			{ ElementNames.OptionPrefix2(), ElementNames.OptionNamespace2() },
			{ ElementNames.OptionPrefix3(), ElementNames.OptionNamespace3() },
			{ ElementNames.OptionPrefix4(), ElementNames.OptionNamespace4() },
			{ ElementNames.OptionPrefix5(), ElementNames.OptionNamespace5() },
			{ ElementNames.OptionPrefix6(), ElementNames.OptionNamespace6() }
		};
		/// <summary>
		/// Handle of the loaded driver data library, or zero when none is loaded. Every query loads
		/// and frees this one shared handle, so two queries running at once would interfere with
		/// each other.
		/// </summary>
		private static IntPtr dllptr = IntPtr.Zero;
		/// <summary>
		/// Path given to LoadLibrary. It stays empty until the caller or SetDefaultLibraryPath sets
		/// it.
		/// </summary>
		public static string LibraryPath = "";
		/// <summary>
		/// Replaced by RetrieveCustomPaperTypeData and read by ConvertPaperSizeName.
		/// </summary>
		private static List<IPrinterDeviceCustomPaperTypeInfo> customPaperList = new List<IPrinterDeviceCustomPaperTypeInfo>();
		/// <summary>
		/// Replaced by RetrieveHalfPaperData and read by GetEquivalentFullPaperSize.
		/// </summary>
		private static List<HalfPaperSizeInfo> halfPaperList = new List<HalfPaperSizeInfo>();

		/// <summary>
		/// Frees any library that is still loaded, without calling its exit entry, then loads
		/// LibraryPath again and calls its init entry with the printer name. Returns -1 if loading
		/// fails, and otherwise the init entry's result, which callers treat as success only when
		/// it is 0. A non-zero result leaves the library loaded until the next call here frees it.
		/// </summary>
		private static int InitializeLibrary(string TetheredPrinter)
		{
			if (dllptr != IntPtr.Zero)
			{
				NativeKernel32.FreeLibrary(dllptr);
				dllptr = IntPtr.Zero;
			}
			dllptr = NativeKernel32.LoadLibrary(LibraryPath);
			if (dllptr == IntPtr.Zero)
			{
				return -1;
			}
			IntPtr Initprt = NativeKernel32.GetProcAddress(dllptr, ElementNames.LibInitEntry());
			DriverLoadDelegate Initialize = (DriverLoadDelegate)Marshal.GetDelegateForFunctionPointer(Initprt, typeof(DriverLoadDelegate));
			return Initialize(TetheredPrinter);
		}

		/// <summary>
		/// Calls the exit entry before FreeLibrary, because that entry is code inside the library
		/// and cannot run once the library is unloaded. Does nothing when no library is loaded.
		/// </summary>
		private static void FinalizeLibrary()
		{
			if (dllptr != IntPtr.Zero)
			{
				IntPtr Finanlize = NativeKernel32.GetProcAddress(dllptr, ElementNames.LibExitEntry());
				DriverUnloadDelegate Finish = (DriverUnloadDelegate)Marshal.GetDelegateForFunctionPointer(Finanlize, typeof(DriverUnloadDelegate));
				Finish();
				NativeKernel32.FreeLibrary(dllptr);
				dllptr = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Points LibraryPath at the driver data library in the folder of the executing assembly.
		/// Like PrvCstFactory, it unescapes the CodeBase URI path before taking the directory.
		/// </summary>
		public static void SetDefaultLibraryPath()
		{
			string Binding = Assembly.GetExecutingAssembly().CodeBase;
			UriBuilder Driverdatapath = new UriBuilder(Binding);
			string Filepath = Path.GetDirectoryName(Uri.UnescapeDataString(Driverdatapath.Path));
			LibraryPath = Path.Combine(Filepath, ElementNames.DriverDataDll());
		}

		//!< create a list of trayinfo
		public static List<IPrinterDeviceTrayInfo> RetrieveDeviceTrayData(string driverName)
		{
			IntPtr ptr = IntPtr.Zero;
			int err;

			// Query number passed to the library's option entry for this list.
			uint area = 514;

			int ok = InitializeLibrary(driverName);
			List<IPrinterDeviceTrayInfo> trayList = new List<IPrinterDeviceTrayInfo>();
			if (ok == 0)
			{
				// A call with a null buffer returns the number of bytes the result needs. A value
				// of zero or less, including the -1 for no library, means there is nothing to
				// read.
				err = CallOptionGuiOut(driverName, area, ptr);

				if (err > 0)
				{
					ptr = Marshal.AllocHGlobal(err);
					if (ptr != IntPtr.Zero)
					{
						err = CallOptionGuiOut(driverName, area, ptr);
						// The header gives a record count, the size of each record and a pointer
						// to a separately allocated array. Record i starts at base + size * i, so
						// with 40-byte records, record 2 starts 80 bytes in.
						TrayListHeader EarInTraySetting = (TrayListHeader)Marshal.PtrToStructure(ptr, typeof(TrayListHeader));

						if (EarInTraySetting.dwSize != 0)
						{
							TrayPaperSettings earInTraySettingListInfo;

							// Loop through array of unmanaged structures and copy to array.
							for (int i = 0; i < EarInTraySetting.dwListNum; i++)
							{
								earInTraySettingListInfo = (TrayPaperSettings)Marshal.PtrToStructure(
									new IntPtr(EarInTraySetting.IntraySettingInfo.ToInt64() + (EarInTraySetting.dwSize_IntraySettingListInfo * i)),
									typeof(TrayPaperSettings));
								trayList.Add(ConvertEarInTraySettingListInfoToPrinterDeviceTrayInfo(earInTraySettingListInfo));
							}
							// The record array is released with FreeCoTaskMem. The header buffer,
							// which was allocated here with AllocHGlobal, is released with
							// FreeHGlobal.
							Marshal.FreeCoTaskMem(EarInTraySetting.IntraySettingInfo);
						}

						// Free the unmanaged memory used by the function.
						Marshal.FreeHGlobal(ptr);
						ptr = IntPtr.Zero;
					}
				}
				FinalizeLibrary();
			}

			return trayList;
		}

		//!< retreive custom paper type informatiomn
		public static void RetrieveCustomPaperTypeData(string driverName)
		{
			// Loaded into a new list, so the shared list is never seen half-filled.
			List<IPrinterDeviceCustomPaperTypeInfo> cpList = new List<IPrinterDeviceCustomPaperTypeInfo>();

			IntPtr ptr = IntPtr.Zero;

			uint area = 532;

			int err;
			int ok = InitializeLibrary(driverName);

			if (ok == 0)
			{
				err = CallOptionGuiOut(driverName, area, ptr);

				if (err > 0)
				{
					ptr = Marshal.AllocHGlobal(err);
					if (ptr != IntPtr.Zero)
					{
						err = CallOptionGuiOut(driverName, area, ptr);
						CustomMediaTypeListHeader EarCustomMediaTypeSetting = (CustomMediaTypeListHeader)Marshal.PtrToStructure(ptr, typeof(CustomMediaTypeListHeader));

						if (EarCustomMediaTypeSetting.dwSize != 0)
						{
							DuplexPaperEntry earCustomMediaTypeListInfo;

							// Loop through array of unmanaged structures and copy to array.
							for (int i = 0; i < EarCustomMediaTypeSetting.dwListNum; i++)
							{
								earCustomMediaTypeListInfo = (DuplexPaperEntry)Marshal.PtrToStructure(
									new IntPtr(EarCustomMediaTypeSetting.CustomMediaTypeInfo.ToInt64() + (EarCustomMediaTypeSetting.dwSize_CustomMediaTypeInfo * i)),
									typeof(DuplexPaperEntry));

								cpList.Add(ConvertEarCustomMediaTypeInfoToPrinterDeviceCustomPaperTypeInfo(earCustomMediaTypeListInfo));
							}
							Marshal.FreeCoTaskMem(EarCustomMediaTypeSetting.CustomMediaTypeInfo);
						}

						// Free the unmanaged memory used by the function.
						Marshal.FreeHGlobal(ptr);
						ptr = IntPtr.Zero;
					}
				}
				FinalizeLibrary();
			}
			// Replaced even when loading failed, so a failed call leaves the list empty instead of
			// keeping earlier entries. The converter below is registered in either case.
			customPaperList = cpList;
			// Let the page media type data convert custom media type names through the driver data.
			global::PrintTicketLib.Device.PrintSettingsData.PageMediaTypeData.ConvertCustomMediaTypeMethod = GetDeviceOptionName;
		}

		//!< get half paper list from ear
		public static void RetrieveHalfPaperData(string driverName)
		{
			List<HalfPaperSizeInfo> hpList = new List<HalfPaperSizeInfo>();
			IntPtr ptr = IntPtr.Zero;

			uint area = 533;

			int err;
			int ok = InitializeLibrary(driverName);

			if (ok == 0)
			{
				err = CallOptionGuiOut(driverName, area, ptr);

				if (err > 0)
				{
					ptr = Marshal.AllocHGlobal(err);
					if (ptr != IntPtr.Zero)
					{
						err = CallOptionGuiOut(driverName, area, ptr);
						HalfPaperListHeader EarHalfPaperSetting = (HalfPaperListHeader)Marshal.PtrToStructure(ptr, typeof(HalfPaperListHeader));

						if (EarHalfPaperSetting.dwSize != 0)
						{
							HalfPaperSizeInfo earHalfPaperListInfo;

							// Loop through array of unmanaged structures and copy to array.
							for (int i = 0; i < EarHalfPaperSetting.dwListNum; i++)
							{
								earHalfPaperListInfo = (HalfPaperSizeInfo)Marshal.PtrToStructure(
									new IntPtr(EarHalfPaperSetting.HalfPaperInfo.ToInt64() + (EarHalfPaperSetting.dwSize_HalfPaperListInfo * i)),
									typeof(HalfPaperSizeInfo));

								hpList.Add(earHalfPaperListInfo);
							}
							Marshal.FreeCoTaskMem(EarHalfPaperSetting.HalfPaperInfo);
						}

						// Free the unmanaged memory used by the function.
						Marshal.FreeHGlobal(ptr);
						ptr = IntPtr.Zero;
					}
				}
				FinalizeLibrary();
			}
			// Replaced even when loading failed, so lookups then find no entries and return null.
			halfPaperList = hpList;
		}

		/// <summary>
		/// Returns the full paper size paired with the first half-size entry whose split namespace
		/// and option both equal the arguments. The namespace and name come from splitting
		/// strPaperSizeOption, and the width and height are copied as stored. Returns null when
		/// nothing matches or no half-paper data is loaded.
		/// </summary>
		public static PrinterDevicePaperSizeInfo GetEquivalentFullPaperSize(string halfPaperSizeNamespaceUri, string halfPaperSizeName)
		{
			PrinterDevicePaperSizeInfo fullPaperSizeInfo = null;
			if (halfPaperList != null && halfPaperList.Count > 0)
			{
				string halfPaperNamespace, halfPaperOption, fullPaperNamespace, fullPaperOption;
				foreach (HalfPaperSizeInfo item in halfPaperList)
				{
					SplitDeviceOptionName(item.strHalfPaperSizeOption, out halfPaperNamespace, out halfPaperOption);
					if (halfPaperSizeName == halfPaperOption && halfPaperSizeNamespaceUri == halfPaperNamespace)
					{
						SplitDeviceOptionName(item.strPaperSizeOption, out fullPaperNamespace, out fullPaperOption);
						fullPaperSizeInfo = new PrinterDevicePaperSizeInfo();
						fullPaperSizeInfo.Namespace = fullPaperNamespace;
						fullPaperSizeInfo.PaperSizeName = fullPaperOption;
						fullPaperSizeInfo.Width = item.iPaperSizeWidth;
						fullPaperSizeInfo.Height = item.iPaperSizeHeight;
						break;
					}
				}
			}
			return fullPaperSizeInfo;
		}

		//!< create the device standard and finisher options
		public static DeviceOptions.IDeviceFinisherOptions RetrieveDeviceOptions(PrinterInfo printerInfo)
		{
			// Retrieve data from the driver
			string printername = printerInfo.CompletePrinterName;

			// Each value comes from a separate query that loads and unloads the library again, and
			// a query that fails yields 0.
			int bindEdgeOutput = RetrieveOptionItemOutputParameterFromDriver(printername, 0x0204);
			int shortEdgeOutput = RetrieveOptionItemOutputParameterFromDriver(printername, 0x0205);
			int allSheetsDivBindingOutput = RetrieveOptionItemOutputParameterFromDriver(printername, 0x0207);
			int allSheetsDivInShortEdgeOutput = RetrieveOptionItemOutputParameterFromDriver(printername, 0x0208);
			int foldOutput = RetrieveOptionItemOutputParameterFromDriver(printername, 0x020c);

			int stapleOutput = RetrieveOptionItemOutputParameterFromDriver(printername, 0x020e);
			return new FinisherUnits.FinisherUnitOptions(bindEdgeOutput, shortEdgeOutput, allSheetsDivBindingOutput, allSheetsDivInShortEdgeOutput, foldOutput, stapleOutput);
		}

		//!< retrieve the localizarion dictionary of paper size name from ear 
		public static Dictionary<string, string> RetreiveInputPaperSizeLocalizationDictionary(string printername)
		{
			// The three localization lists differ only in the query number passed to the shared
			// builder.
			return RetreiveLocalizationDictionaryFromDriver(printername, 0x0211);
		}

		public static Dictionary<string, string> RetreiveOutputPaperSizeLocalizationDictionary(string printername)
		{
			return RetreiveLocalizationDictionaryFromDriver(printername, 0x0212);
		}

		public static Dictionary<string, string> RetreiveMediaTypeLocalizationDictionary(string printername)
		{
			return RetreiveLocalizationDictionaryFromDriver(printername, 0x0213);
		}

		/// <summary>
		/// Keys are the text after the last delimiter in strOption. For a duplicate key the
		/// first display name is kept.
		/// </summary>
		private static Dictionary<string, string> RetreiveLocalizationDictionaryFromDriver(string printername, uint area)
		{
			IntPtr ptr = IntPtr.Zero;
			int outputSize;
			int ok = InitializeLibrary(printername);
			Dictionary<string, string> localizations = new Dictionary<string, string>();

			if (ok == 0)
			{
				outputSize = CallOptionGuiOut(printername, area, ptr);
				if (outputSize > 0)
				{
					ptr = Marshal.AllocHGlobal(outputSize);
					if (ptr != IntPtr.Zero)
					{
						outputSize = CallOptionGuiOut(printername, area, ptr);
						DisplayNameListHeader mediaInfo = (DisplayNameListHeader)Marshal.PtrToStructure(ptr, typeof(DisplayNameListHeader));
						if (mediaInfo.dwSize != 0)
						{
							DisplayNameInfo eachPaperSize;
							for (int i = 0; i < mediaInfo.dwListNum; i++)
							{
								eachPaperSize = (DisplayNameInfo)Marshal.PtrToStructure(
									new IntPtr(mediaInfo.DisplayNameInfo.ToInt64() + (mediaInfo.dwSize_DisplayNameListInfo * i)),
									typeof(DisplayNameInfo));
								// Keeps only the text after the last delimiter. With a '/'
								// delimiter, "a/b/c" keeps "c". If the delimiter is missing,
								// LastIndexOf gives -1 and the whole string is kept.
								string rvOption = eachPaperSize.strOption.Substring(eachPaperSize.strOption.LastIndexOf(ElementNames.DelimiterString()) + 1);
								if (!localizations.ContainsKey(rvOption))
								{
									localizations.Add(rvOption, eachPaperSize.strDisplayName);
								}
							}
							Marshal.FreeCoTaskMem(mediaInfo.DisplayNameInfo);
						}
						Marshal.FreeHGlobal(ptr);
						ptr = IntPtr.Zero;
					}
				}
				FinalizeLibrary();
			}
			return localizations;
		}

		/// <summary>
		/// Reads the filled buffer as two 32-bit integers and returns the second when the first is
		/// positive. It returns 0 in every other case, including when the library fails to load or
		/// the query fails.
		/// </summary>
		private static int RetrieveOptionItemOutputParameterFromDriver(string printername, uint area)
		{
			IntPtr ptr = IntPtr.Zero;
			int err;
			int output = 0;

			int ok = InitializeLibrary(printername);

			if (ok == 0)
			{
				err = CallOptionGuiOut(printername, area, ptr);

				if (err > 0)
				{
					ptr = Marshal.AllocHGlobal(err);
					if (ptr != IntPtr.Zero)
					{
						err = CallOptionGuiOut(printername, area, ptr);
						if (Marshal.ReadInt32(ptr) > 0)
							output = Marshal.ReadInt32(ptr, 4);
						Marshal.FreeHGlobal(ptr);
					}
				}
				FinalizeLibrary();
			}
			return output;
		}

		#region Struct to Object Conversions

		/// <summary>
		/// Builds tray info from one native record. The tray, size and type names are split into a
		/// namespace and a short name, and the tray namespace is dropped. The type name first goes
		/// through ConvertPaperSizeName, so registered custom types become driver options. An enum
		/// value with no matching case leaves the matching data object at its defaults.
		/// </summary>
		private static IPrinterDeviceTrayInfo ConvertEarInTraySettingListInfoToPrinterDeviceTrayInfo(TrayPaperSettings input)
		{
			string nameSpace, optionName;

			PrinterDeviceTrayInfo trayInfo = new PrinterDeviceTrayInfo();

			// Convert tray name
			SplitDeviceOptionName(input.strInTrayOption, out nameSpace, out optionName);
			trayInfo.TrayName = optionName;

			// Convert media size:
			global::PrintTicketLib.Device.PrintSettingsData.PageMediaSizeData mediaSizeData = new global::PrintTicketLib.Device.PrintSettingsData.PageMediaSizeData();
			SplitDeviceOptionName(input.strPaperSizeOption, out nameSpace, out optionName);
			mediaSizeData.Namespace = nameSpace;
			mediaSizeData.PageMediaSize = optionName;
			mediaSizeData.PageMediaSizeWidth = input.iPaperSizeWidth;
			mediaSizeData.PageMediaSizeHeight = input.iPaperSizeHeight;
			trayInfo.MediaSize = mediaSizeData;

			// Convert media type:
			global::PrintTicketLib.Device.PrintSettingsData.PageMediaTypeData mediaTypeData = new global::PrintTicketLib.Device.PrintSettingsData.PageMediaTypeData();
			string customMediaType = ConvertPaperSizeName(input.strMediaTypeOption);
			SplitDeviceOptionName(customMediaType, out nameSpace, out optionName);
			mediaTypeData.Namespace = nameSpace;
			mediaTypeData.PageMediaType = optionName;
			trayInfo.MediaType = mediaTypeData;

			// Convert media weight:
			global::PrintTicketLib.Device.PrintSettingsData.JobMediaWeightData mediaWeightData = new global::PrintTicketLib.Device.PrintSettingsData.JobMediaWeightData();
			// Each weight kind sets a minimum and a maximum; MediaWeight72_91, for example, gives
			// 72 and 91. The no-setting and unknown kinds set a name instead of a range.
			switch (input.eMediaWeight)
			{
				case DevModeStructs.MediaWeightKind.MediaWeight40_49:
					mediaWeightData.WeightRangeMin = 40;
					mediaWeightData.WeightRangeMax = 49;
					break;

				case DevModeStructs.MediaWeightKind.MediaWeight50_61:
					mediaWeightData.WeightRangeMin = 50;
					mediaWeightData.WeightRangeMax = 61;
					break;

				case DevModeStructs.MediaWeightKind.MediaWeight62_71:
					mediaWeightData.WeightRangeMin = 62;
					mediaWeightData.WeightRangeMax = 71;
					break;

				case DevModeStructs.MediaWeightKind.MediaWeight72_80:
					mediaWeightData.WeightRangeMin = 72;
					mediaWeightData.WeightRangeMax = 80;
					break;

				case DevModeStructs.MediaWeightKind.MediaWeight72_91:
					mediaWeightData.WeightRangeMin = 72;
					mediaWeightData.WeightRangeMax = 91;
					break;

				case DevModeStructs.MediaWeightKind.MediaWeight81_91:
					mediaWeightData.WeightRangeMin = 81;
					mediaWeightData.WeightRangeMax = 91;
					break;

				case DevModeStructs.MediaWeightKind.MediaWeight92_130:
					mediaWeightData.WeightRangeMin = 92;
					mediaWeightData.WeightRangeMax = 130;
					break;

				case DevModeStructs.MediaWeightKind.MediaWeight131_161:
					mediaWeightData.WeightRangeMin = 131;
					mediaWeightData.WeightRangeMax = 161;
					break;

				case DevModeStructs.MediaWeightKind.MediaWeight162_209:
					mediaWeightData.WeightRangeMin = 162;
					mediaWeightData.WeightRangeMax = 209;
					break;

				case DevModeStructs.MediaWeightKind.MediaWeight210_244:
					mediaWeightData.WeightRangeMin = 210;
					mediaWeightData.WeightRangeMax = 244;
					break;

				case DevModeStructs.MediaWeightKind.MediaWeight245_300:
					mediaWeightData.WeightRangeMin = 245;
					mediaWeightData.WeightRangeMax = 300;
					break;

				case DevModeStructs.MediaWeightKind.MediaWeight301_350:
					mediaWeightData.WeightRangeMin = 301;
					mediaWeightData.WeightRangeMax = 350;
					break;

				case DevModeStructs.MediaWeightKind.MediaWeightNoSetting:
					mediaWeightData.JobMediaWeight = ElementNames.MediaNoSetting();
					break;

				case DevModeStructs.MediaWeightKind.MediaWeightUnknown:
					mediaWeightData.JobMediaWeight = ElementNames.MediaUnknown();
					break;
			}

			trayInfo.MediaWeight = mediaWeightData;

			// Convert media color:
			global::PrintTicketLib.Device.PrintSettingsData.JobMediaColorData mediaColorData = new global::PrintTicketLib.Device.PrintSettingsData.JobMediaColorData();
			switch (input.eMediaColor)
			{
				case DevModeStructs.MediaColorKind.MediaColorWhite:
					mediaColorData.JobMediaColor = ElementNames.ColorWhite();
					break;

				case DevModeStructs.MediaColorKind.MediaColorBlue:
					mediaColorData.JobMediaColor = ElementNames.ColorBlue();
					break;

				case DevModeStructs.MediaColorKind.MediaColorGreen:
					mediaColorData.JobMediaColor = ElementNames.ColorGreen();
					break;

				case DevModeStructs.MediaColorKind.MediaColorPink:
					mediaColorData.JobMediaColor = ElementNames.ColorPink();
					break;

				case DevModeStructs.MediaColorKind.MediaColorYellow:
					mediaColorData.JobMediaColor = ElementNames.ColorYellow();
					break;

				case DevModeStructs.MediaColorKind.MediaColorClear:
					mediaColorData.JobMediaColor = ElementNames.ColorClear();
					break;

				case DevModeStructs.MediaColorKind.MediaColorNoSet:
					mediaColorData.JobMediaColor = ElementNames.MediaNoSetting();
					break;

				case DevModeStructs.MediaColorKind.MediaColorUnknown:
					mediaColorData.JobMediaColor = ElementNames.MediaUnknown();
					break;
			}

			trayInfo.MediaColor = mediaColorData;

			// Convert media preprinted script:
			global::PrintTicketLib.Device.PrintSettingsData.JobMediaPrePunchedData mediaPrePunchedData = new global::PrintTicketLib.Device.PrintSettingsData.JobMediaPrePunchedData();
			// The unknown kind leaves the mode as a new JobMediaPrePunchedData sets it.
			switch (input.eMediaPrePunched)
			{
				case DevModeStructs.PrePunchedKind.MediaPrePunchedPunchOFF:
					mediaPrePunchedData.JobMediaPrePunchedMode =
						global::PrintTicketLib.Device.PrintTicketSchema.JobMediaPrePunchedSchema.EJobMediaPrePunchedOption.Off;
					break;
				case DevModeStructs.PrePunchedKind.MediaPrePunchedPunchON:
					mediaPrePunchedData.JobMediaPrePunchedMode =
						global::PrintTicketLib.Device.PrintTicketSchema.JobMediaPrePunchedSchema.EJobMediaPrePunchedOption.On;
					break;
				case DevModeStructs.PrePunchedKind.MediaPrePunchedUnknown:
					break;
			}
			trayInfo.MediaPrePunched = mediaPrePunchedData;

			// Convert orientation:
			global::PrintTicketLib.Device.PrintSettingsData.JobFeedDirectionData fedDirectionData = new global::PrintTicketLib.Device.PrintSettingsData.JobFeedDirectionData();
			// The unknown orientation leaves the feed direction as a new JobFeedDirectionData sets
			// it.
			switch (input.eOrient)
			{
				case DevModeStructs.Orientation.OrientLand:
					fedDirectionData.JobFeedDirectionMode =
						global::PrintTicketLib.Device.PrintTicketSchema.JobFeedDirectionSchema.EJobFeedDirectionOption.LEF;
					break;
				case DevModeStructs.Orientation.OrientPort:
					fedDirectionData.JobFeedDirectionMode =
						global::PrintTicketLib.Device.PrintTicketSchema.JobFeedDirectionSchema.EJobFeedDirectionOption.SEF;
					break;
				case DevModeStructs.Orientation.OrientUnknown:
					break;
			}
			trayInfo.FeedDirection = fedDirectionData;
			return trayInfo;
		}

		/// <summary>
		/// Copies the list number, both paper IDs and both option names. ConvertPaperSizeName later
		/// picks Option2 for names that carry the large marker.
		/// </summary>
		private static IPrinterDeviceCustomPaperTypeInfo ConvertEarCustomMediaTypeInfoToPrinterDeviceCustomPaperTypeInfo(DuplexPaperEntry input)
		{
			return new PrinterDeviceCustomPaperTypeInfo
			{
				ListNo = input.iListNo,
				PaperID = input.iPaperID,
				Option = input.strOption,
				PaperID2 = input.i2ndPaperID,
				Option2 = input.str2ndSideOption
			};
		}

		#endregion

		#region Native library access

		/// <summary>
		/// The three kernel32 imports used to load the driver data library at run time and find its
		/// entries by name.
		/// </summary>
		private static class NativeKernel32
		{
			[DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
			public static extern IntPtr LoadLibrary(string dllToLoad);

			[DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
			public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

			[DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
			public static extern bool FreeLibrary(IntPtr hModule);
		}

		/// <summary>
		/// The library's entries use the cdecl calling convention, so each delegate declares it. A
		/// mismatch would leave the stack unbalanced when the call returns.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private delegate int DriverQueryDelegate([MarshalAs(UnmanagedType.LPTStr)] string pszPrinterName, uint dwFuncID, IntPtr pOutput);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private delegate int DriverLoadDelegate([MarshalAs(UnmanagedType.LPWStr)] string szPrinterName);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private delegate void DriverUnloadDelegate();

		#endregion
	}
}
