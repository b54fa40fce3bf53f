namespace WELTAREL.PrinterLib
{
	using System;
	using System.IO;
	using System.Runtime.InteropServices.ComTypes;
	using System.Windows;
	using System.Windows.Interop;
	using System.Xml;
	using global::PrintTicketLib;
	using WELTAREL.PrinterLib.Native;
	using DevModeStructs;
	using PrinterInterop;
	using PrinterHandle = DevModeStructs.PrinterHandle;
	using EPrintTicketScope = WELTAREL.PrinterLib.Native.EPrintTicketScope;

	public partial class PrintingPreferences : IDisposable
	{
		#region private fields
		/// <summary>
		/// Mode flags for the driver's DocumentProperties call. They are ORed together, so each
		/// must stay a distinct bit.
		/// </summary>
		private const int DM_OUT_BUFFER = 2;
		private const int DM_IN_PROMPT = 4;
		private const int DM_IN_BUFFER = 8;
		private readonly string documentPropertiesTitle;
		private readonly string serverAndPrinterName;
		private PrinterHandle documentPropertiesPrinterDriver;
		private PrintTicketSession documentPropertiesPrintProcessor;
		private bool disposed = false;
		/// <summary>
		/// These default to the native singletons. The write-only import properties below replace
		/// them with other implementations.
		/// </summary>
		private IPrintTicketProvider printTicketFunctionProvider = NativePrintTicketProvider.Instance;
		private IOle32 ole32Provider = Ole32Adapter.Instance;
		private static string ElteVikTicketUri = ElementNames.ElteVikTicketUri();
		private static string ElteVikTicketKeywordsUri = ElementNames.ElteVikTicketKeywordsUri();
		#endregion

		#region Properties
		/// <summary>
		/// Write-only: replaces the print ticket provider assigned at field initialization.
		/// </summary>
		public IPrintTicketProvider PrintTicketProviderImport
	    {
			set { printTicketFunctionProvider = value; }
		}

	    /// <summary>
	    /// Write-only: replaces the COM stream helper that both ticket conversions use.
	    /// </summary>
	    public IOle32 Ole32Import
	    {
			set { ole32Provider = value; }
	    }

		#endregion

		#region private struct

		private partial struct TicketBuffer
		{
            /// <summary>
            /// Byte count of the settings block at data. The two travel together into the
            /// conversions and DocumentProperties.
            /// </summary>
            public uint size;
            public IntPtr data;
		};
		#endregion

		#region Constructor
		/// <summary>
		/// Create a PrintingPreferences class for printing on a local or network printer.
		/// To print to a network printer, the printer name should be prefixed by the UNC name
		/// of the print server to which the printer is connected, e.g. \\\\myprintserver\\printername.
		/// </summary>
		/// <param name="printerName">A string identifying the printer to be used for printing.</param>
		/// <param name="documentPropertiesTitle">A string specifying the title to use for
		/// the response manager screen.</param>
		public PrintingPreferences(string printerName, string documentPropertiesTitle)
		{
			// Stored as given, so a network printer name must already carry its server prefix.
			this.serverAndPrinterName = printerName;
			this.documentPropertiesTitle = documentPropertiesTitle;
		}

		/// <summary>
		/// Create a PrintingPreferences class for printing on a local or network printer.
		/// </summary>
		/// <param name="printerName">A string identifying the printer to be used for printing.</param>
		/// <param name="documentPropertiesTitle">A string specifying the title to use for
		/// the response manager screen.</param>
		/// <param name="serverName">A string identifying the server on which to find the printer.</param>
		public PrintingPreferences(string printerName, string serverName, string documentPropertiesTitle)
		{
			// PrinterName later returns this joined server-and-printer form.
			this.serverAndPrinterName = serverName + ElementNames.EscapedBackslash() + printerName;
			this.documentPropertiesTitle = documentPropertiesTitle;
		}

		#endregion

		#region Destructor
		~PrintingPreferences()
		{
			// Passing false skips disposal of the handle objects; only the disposed flag is set.
			Dispose(false);
		}

		#endregion
	 
		#region Methods

		#region public
		/// <summary>
		/// Releases all resources used by this PrintingPreferences object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);

			// Take this object off the finalization queue to prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Opens the document properties dialog.
		/// If the dialog is cancelled, no change will be made to the preferences;
		/// otherwise the dialog will change the preferences.
		/// </summary>
		/// <returns>True if it succeeds.</returns>
		public bool Open()
		{
			//Open a handle to the specified printer and retrieve a handle to a 
			//document properties function.
			documentPropertiesPrinterDriver = new PrinterHandle(serverAndPrinterName, 
				this.documentPropertiesTitle);

			//Open a handle to the specified printer and retrieve a handle to a 
			//print processor function.
			documentPropertiesPrintProcessor = new PrintTicketSession(this.serverAndPrinterName);

			// && stops at the first failure, so the session's Open is not called if the driver
			// handle fails to open.
			bool success = documentPropertiesPrinterDriver.Open() && documentPropertiesPrintProcessor.Open();
			return success;
		}

		/// <summary>
		/// Gets the printer name.
		/// </summary>
		public string PrinterName
		{
			get { return serverAndPrinterName; }
		}

		/// <summary>
		/// Displays a modal dialog allowing the user to change the document properties
		/// of the printer represented by this object. IF the dialog is canceled, the 
		/// published print ticket provided here is returned to the caller.  Einherit, the window
		/// ownership is established and window focus returns to the window as soon as the dialog is closed.
		/// </summary>
		/// <param name="window">The window to own this dialog.</param>
		/// <param name="initialPrintTicket">The published print ticket to be used as the 
		/// starting point of the dialog.</param>
		/// <param name="resultingPt">The ticket resulting from executing this dialog.</param>
		/// <returns>False if the dialog was canceled, true if it wasn't.</returns>
		public bool ShowDialog(System.Windows.Window window, XmlDocument initialPrintTicket, 
			out XmlDocument resultingPt)
		{
			// Handle is the window's Win32 HWND. It is IntPtr.Zero if the window has no native
			// source yet.
			WindowInteropHelper helper = new WindowInteropHelper(window);
			return ShowDialog(helper.Handle, initialPrintTicket, out resultingPt);
		}

        /// <summary>
        /// Get a validated print ticket according to the current device capabilities
        /// </summary>
        /// <param name="initialPrintTicket">initial print ticket to be validated</param>
        /// <param name="resultingPt">validated print ticket</param>
        /// <returns>true if print ticket is successfully validated</returns>
        public bool ValidatePrintTicket(XmlDocument initialPrintTicket,
            out XmlDocument resultingPt)
        {
            // Null is rejected before the open check, so this throws even on an unopened object.
            if (initialPrintTicket == null)
            {
                throw new InvalidOperationException(ElementNames.EmptyPrintTicket());
            }
            // Make sure the open completed successfully
            checkStateFlags();

            //Convert published print ticket to the ptPreferences printer settings format.
            TicketBuffer iSettings = convertPublishedPrintTicketToPtPreferencesSettings(initialPrintTicket);

            // The output buffer takes the input's size, and the driver writes the validated
            // settings into it.
            TicketBuffer newDMSettings = TicketBuffer.createWithAllocatedMemory(iSettings.size);

            PrinterHandle.DocumentPropertiesResult dialogResults;
            // With no parent window and no DM_IN_PROMPT, the driver merges the input settings into
            // the output without showing a dialog.
            bool success = documentPropertiesPrinterDriver.DocumentProperties(IntPtr.Zero, newDMSettings.data,
                iSettings.data, DM_IN_BUFFER | DM_OUT_BUFFER, out dialogResults);
            if (success == false)
            {
                throw new InvalidDataException(ElementNames.ValidatePrintTicket());
            }

            // Must convert before the free below, because the conversion reads newDMSettings.data.
            resultingPt = convertPtPreferencesSettingsToPublishedPrintTicket(newDMSettings);

            TicketBuffer.freeAllocatedMemory(newDMSettings);

            // The input block came from the print ticket session, so it is released through the
            // session, not through TicketBuffer.
            documentPropertiesPrintProcessor.ReleaseMemory(iSettings.data);
            return true;
        }
		/// <summary>
		/// Displays a modal dialog allowing the user to change the document properties
		/// of the printer represented by this object. IF the dialog is canceled, the 
		/// published print ticket provided here is returned to the caller.
		/// </summary>
		/// <param name="hWnd">The handle of the parent window.</param>
		/// <param name="initialPrintTicket">The published print ticket to be used as the 
		/// starting point of the dialog.</param>
		/// <param name="resultingPt">The ticket resulting from executing this dialog.</param>
		/// <returns>False if the dialog was canceled, true if it wasn't.</returns>
		public bool ShowDialog(IntPtr hWnd, XmlDocument initialPrintTicket, 
			out XmlDocument resultingPt)
		{
            if (initialPrintTicket == null)
            {
                throw new InvalidOperationException(ElementNames.EmptyPrintTicket());
            }
			// Make sure the open completed successfully
			checkStateFlags();

			//Convert published print ticket to the ptPreferences printer settings format.
			TicketBuffer iSettings = convertPublishedPrintTicketToPtPreferencesSettings(initialPrintTicket);

            TicketBuffer newDMSettings = TicketBuffer.createWithAllocatedMemory(iSettings.size);

			PrinterHandle.DocumentPropertiesResult dialogResults;
			// DM_IN_PROMPT makes the driver show its dialog modally over hWnd. The call returns
			// when the user closes it.
			bool success = documentPropertiesPrinterDriver.DocumentProperties(hWnd, newDMSettings.data, 
				iSettings.data, DM_IN_BUFFER | DM_IN_PROMPT | DM_OUT_BUFFER, 
				out dialogResults);
			if (success == false)
			{
				throw new InvalidDataException(ElementNames.ValidatePrintTicket());
			}
			// On cancel resultingPt is null, not the initial ticket, and the driver's output is
			// not converted.
			if (dialogResults == PrinterHandle.DocumentPropertiesResult.kCancel)
            {
				resultingPt = null;
				TicketBuffer.freeAllocatedMemory(newDMSettings);
				documentPropertiesPrintProcessor.ReleaseMemory(iSettings.data);
				return false;
            }

			resultingPt = convertPtPreferencesSettingsToPublishedPrintTicket(newDMSettings);
			// Copies the FDBEM feature values from the caller's ticket over those in the converted
			// result, so the values carried there survive the pass through driver settings.
			modifyResultantPrintTicket(initialPrintTicket, ref resultingPt);

            TicketBuffer.freeAllocatedMemory(newDMSettings);

			documentPropertiesPrintProcessor.ReleaseMemory(iSettings.data);
			return true;
		}
		#endregion

		/// <summary>
		/// Set the fold and punch paper feed direction.
		/// </summary>
		/// <param name="initialPrintTicket">The published print ticket to be used as the 
		/// starting point.</param>
		/// <param name="resultingPt">The ticket resulting from executing this change.</param>
		void modifyResultantPrintTicket(System.Xml.XmlDocument initialPrintTicket, ref System.Xml.XmlDocument resultingPt)
		{
			XmlNode initialFeature = null;
			System.Xml.XmlNode resultingFeature = null;
			string prefix = null;

			// Both calls read the same ticket, so prefix comes out the same each time. Only the
			// feature node differs, by root value.
			getPrefixFromFeatureList(initialPrintTicket, PrintingPreferences.ElteVikTicketUri, out initialFeature, out prefix);
			getPrefixFromFeatureList(initialPrintTicket, PrintingPreferences.ElteVikTicketKeywordsUri, out resultingFeature, out prefix);

			// We want to get the same prefix value regardless of which feature we choose
			System.String beginPrefix = getFDBEMFeaturePrefixValue(initialFeature, prefix);
			System.String endPrefix = getFDBEMFeaturePrefixValue(resultingFeature, prefix);

			XmlNode newInitialFeature = null;
			XmlNode newResultingFeature = null;
			string newPrefix = null;

			// The prefix is looked up again on the result, since the converted ticket may bind the
			// framework namespace to a different prefix.
			getPrefixFromFeatureList(resultingPt, PrintingPreferences.ElteVikTicketUri, out newInitialFeature, out newPrefix);
			getPrefixFromFeatureList(resultingPt, PrintingPreferences.ElteVikTicketKeywordsUri, out newResultingFeature, out newPrefix);

			// We use a different node for the initial and resulting but the must have same prefix
			setFDBEMFeaturePrefixValue(newInitialFeature, beginPrefix, newPrefix);
			setFDBEMFeaturePrefixValue(newResultingFeature, endPrefix, newPrefix);
		}

		#region private
		/// <summary>
		/// Returns prefix of the feature selection node in the print ticket, if available.
		/// </summary>
		/// <param name="printTicket">The print ticket from which to retrieve the prefix.</param>
		/// <param name="rootNodeValue">Value of the root node, so which we will be checking against.</param>
		/// <param name="featureSelectionNode">The feature selection node.</param>
		/// <param name="prefix">The prefix value.</param>
		void getPrefixFromFeatureList
			(System.Xml.XmlDocument printTicket, string rootNodeValue, 
			out System.Xml.XmlNode featureSelectionNode, out string prefix)
		{
			XmlNode featureNode = null;

			// Only xmlns declarations on the root ticket element are registered. Declarations on
			// nested elements are not visible to the query.
			XmlNamespaceManager ns = new XmlNamespaceManager(printTicket.NameTable);
			// Throws NullReferenceException if no node matches ElementNames.XPathPrintTicket.
			foreach (XmlAttribute attribute in printTicket.SelectSingleNode
				(ElementNames.XPathPrintTicket()).Attributes)
			{
				if (attribute.Prefix == ElementNames.PrefixXmlns())
				{
					ns.AddNamespace(attribute.LocalName, attribute.Value);
				}
			}

			prefix = ns.LookupPrefix(ElteVikTicketSchema.FRAMEWORK_URI);
			string prefixKeyword = ns.LookupPrefix(ElteVikTicketSchema.KEYWORDS_URI);

			// Placeholders 0, 1 and 2 take the framework prefix, the keywords prefix and the root
			// value.
			string format = ElementNames.XPathPrintSchemaFDBEM();

			//Get the feature selection node in the print ticket.
			String nodeValue = String.Format(
				format,prefix,
				prefixKeyword,
				rootNodeValue
				);
			// Null when nothing matches. Callers pass it straight to the indexers in the FDBEM
			// helpers.
			featureNode = printTicket.SelectSingleNode(nodeValue, ns);

			//Get the feature option for the above mentioned feature.
			featureSelectionNode = featureNode;
		}

		/// <summary>
		/// Sets the prefix of the feature selection node in the print ticket to the 
		/// specified value.
		/// </summary>
		/// <param name="featureSelectionNode">The feature selection node.</param>
		/// <param name="prefix">The prefix value to be set.</param>
		void setFDBEMFeaturePrefixValue(XmlNode featureSelectionNode, string prefix, string newPrefix)
		{
			// prefix carries the text to write; newPrefix builds the qualified element name in the
			// target ticket.
			string format = ElementNames.PxPrintFDBEMFeature();
			string nodeValue = string.Format(format, newPrefix);
			featureSelectionNode[nodeValue].InnerText = prefix;
		}

		/// <summary>
		/// Gets the contents of the feature selection node in the print ticket.
		/// </summary>
		/// <param name="featureSelectionNode">The feature selection node.</param>
		/// <param name="prefix">The prefix value.</param>
		string getFDBEMFeaturePrefixValue(XmlNode featureSelectionNode, string prefix)
		{
			string format = ElementNames.PxPrintFDBEMFeature();
			string nodeValue = String.Format(format, prefix);

			// The indexer matches a child by qualified name and returns null when it is absent,
			// which throws here.
			return featureSelectionNode[nodeValue].InnerText;
		}

		/// <summary>
		/// Converts the printer settings structure to a published print ticket.
		/// </summary>
		/// <param name="dmSettings">The printer settings.</param>
		/// <returns>The published print ticket.</returns>
		XmlDocument convertPtPreferencesSettingsToPublishedPrintTicket(TicketBuffer dmSettings)
		{
		    XmlDocument pt;

			// The capacity is only a starting size; the stream grows for larger tickets.
			System.IO.MemoryStream resultStream = new System.IO.MemoryStream(32768);
            IStream iStream;
            int createStreamResult = ole32Provider.CreateStreamOnHGlobal(
                    IntPtr.Zero, true, out iStream);
            // A negative HRESULT signals failure.
            if (createStreamResult < 0)
            {
                throw new InvalidOperationException(ElementNames.CreateHGlobalStreamMarshalFailed());
            }
			documentPropertiesPrintProcessor.ConvertToPrintTicket(dmSettings.size, dmSettings.data, 
                EPrintTicketScope.kPTJobScope, out iStream);
            // Rewind so the read loop starts at the beginning of the written ticket.
            iStream.Seek(0, (int)System.IO.SeekOrigin.Begin, IntPtr.Zero);

			byte[] buffer = new byte[32768];
			// Starts at 1 only to enter the loop. Each Read stores the count it read, and 0 ends
			// the loop.
			int bytesRead = 1;
			while (bytesRead > 0)
			{
				unsafe
				{
					// Read reports its count through a pointer, hence the unsafe address of
					// bytesRead. It reads at most 32768 bytes per call, matching buffer.
					iStream.Read(buffer, 32768, new IntPtr(&bytesRead));
				}
				if (bytesRead > 0)
				{
					resultStream.Write(buffer, 0, bytesRead);
				}
			}

			// Load reads from the current position, so the stream is rewound after writing.
			resultStream.Position = 0;
			pt = new XmlDocument();
			pt.Load(resultStream);
            return pt;
		}

        /// <summary>
        /// Create Win32 DEVMODE structure from PublishedPrintTicket
        /// </summary>
        TicketBuffer convertPublishedPrintTicketToPtPreferencesSettings(XmlDocument publishedPt)
        {
            TicketBuffer printSettingsData = new TicketBuffer();
            string devPackage;

            // The ticket is serialized to a COM stream here, and again before any retry.
            IStream iStream = this.ole32Provider.ToComStream(publishedPt);
            bool success = documentPropertiesPrintProcessor.ConvertToDevMode(iStream, EDefaultDevmodeType.kUserDefaultDevmode, 
                EPrintTicketScope.kPTJobScope, out printSettingsData.size, out printSettingsData.data, out devPackage);
            // On failure, the fold, output bin and finish features are removed from publishedPt,
            // which changes the caller's document, and the conversion runs again.
            if(!success)
            {
                global::PrintTicketLib.Device.PrintSettingsData.JobFoldingData fold = new global::PrintTicketLib.Device.PrintSettingsData.JobFoldingData();
                fold.RemoveFrom(publishedPt);
                global::PrintTicketLib.Device.PrintSettingsData.PageOutputBinData bin = new global::PrintTicketLib.Device.PrintSettingsData.PageOutputBinData();
                bin.RemoveFrom(publishedPt);
                global::PrintTicketLib.Device.PrintSettingsData.JobFinishData job = new global::PrintTicketLib.Device.PrintSettingsData.JobFinishData();
                job.RemoveFrom(publishedPt);
                iStream = this.ole32Provider.ToComStream(publishedPt);
                success = documentPropertiesPrintProcessor.ConvertToDevMode(iStream, EDefaultDevmodeType.kUserDefaultDevmode,
                    EPrintTicketScope.kPTJobScope, out printSettingsData.size, out printSettingsData.data, out devPackage);
            }
            if (!success)
            {
                throw new InvalidDataException(ElementNames.ValidatePrintTicket());
            }

            return printSettingsData;
        }

		/// <summary>
		/// Throws until Open has assigned both the driver handle and the ticket session.
		/// </summary>
		private void checkStateFlags()
		{
			if (documentPropertiesPrinterDriver == null || 
				documentPropertiesPrintProcessor == null)
            {
				throw new InvalidOperationException(ElementNames.CalledWithApplyNotClosed());
            }
		}

		/// <param name="isDisposing"></param>
		public virtual void Dispose(bool isDisposing)
		{
			// Once disposed is set, repeated calls skip the handle disposal.
			if (!disposed)
			{
				if (isDisposing)
				{
					// Dispose managed resources.
					if (this.documentPropertiesPrinterDriver != null)
					{
						this.documentPropertiesPrinterDriver.Dispose();
					}
					if (this.documentPropertiesPrintProcessor != null)
					{
						this.documentPropertiesPrintProcessor.Dispose();
					}
				}
			}
			disposed = true;
		}

		#endregion
		#endregion
	}
}
