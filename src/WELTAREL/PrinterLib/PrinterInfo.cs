using System;
using System.Collections.Generic;
using System.Printing;

namespace WELTAREL.PrinterLib
{
	/// <summary>
	/// Contains summary information about a printer.
	/// </summary>
	public class PrinterInfo
	{
		#region Member Declarations

		private readonly string printerDisplayName;
		private readonly string printerName;
		private readonly string driverName;
		private readonly string printerResourceName;
		private readonly string servername;
		/// <summary>
		/// Set once in the constructor; Local exactly when no server name was given.
		/// </summary>
		private readonly PrinterConnectionType printerType;

		#endregion Member Declarations

		#region Property accessor elements

		/// <summary>
		/// Is this printer local?
		/// </summary>
		public bool IsLocal
		{
			get { return this.printerType == PrinterConnectionType.Local; }
		}

		/// <summary>
		/// Is this printer a CSR?
		/// </summary>
		public bool IsCSR
		{
			get { return this.printerType == PrinterConnectionType.CSR; }
		}

		/// <summary>
		/// Is this printer a SSR?
		/// </summary>
		public bool IsSSR
		{
			get { return this.printerType == PrinterConnectionType.SSR; }
		}

		/// <summary>
		/// Printer display name, shown on screen.
		/// </summary>
		public string DisplayName
		{
			get { return this.printerDisplayName; }
		}

		/// <summary>
		/// Print queue name of a printer.
		/// </summary>
		public string PrintQueueName
		{
			get { return this.printerName; }
		}

		/// <summary>
		/// Driver name of a printer.
		/// </summary>
		public string DriverName
		{
			get { return this.driverName; }
		}

		/// <summary>
		/// Windows defined printer name.
		/// </summary>
		public string PrinterName
		{
			get { return this.printerResourceName; }
		}

		/// <summary>
		/// Server name of a printer.
		/// </summary>
		public string ServerName
		{
			get { return this.servername; }
		}

		/// <summary>
		/// Returns the complete printer name.
		/// </summary>
		public string CompletePrinterName
		{
			get
			{
				if (this.IsLocal)
				{
					return PrintQueueName;
				}
				else
				{
					// For remote printers the result is UNC, for example server "srv" and resource
					// "p1" give \\srv\p1.
					return @"\\" + servername + @"\" + printerResourceName;
				}
			}
		}

		/// <summary>
		/// Server path with UNC format eg. "\\myserver"
		/// </summary>
		public string ServerPath
		{
			get
			{
				// For a local printer ServerName is null, so ServerPath is also null and not an
				// empty string.
				if (String.IsNullOrEmpty(ServerName))
				{
					return ServerName;
				}
				else
				{
					return string.Format(@"\\{0}", ServerName);
				}
			}
		}
		#endregion Property accessor elements

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="printQueue">printer queue name</param>
		/// <param name="printername">printer name</param>
		public PrinterInfo(string printQueue, string printername)
			: this(printQueue, printername, null, false)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="printqueuename">printer queue name</param>
		/// <param name="printername">printer name</param>
		/// <param name="servername">server name</param>
		/// <param name="isCSR">flag if it was client server printer or shared server printer, this value is neglected if servername is empty string</param>
		public PrinterInfo(string printqueuename, string printername, string servername, bool isCSR)
		{
			printerName = printqueuename;
			printerResourceName = printername;

			// A null or empty server name makes the printer local, and isCSR is then ignored.
			if (null == servername || 0 == servername.Length)
			{
				printerType = PrinterConnectionType.Local;
				this.servername = null;
			}
			else
			{
				// Leading and trailing backslashes are stripped, so "\\srv\" is stored as "srv"
				// and ServerPath can add exactly two.
				this.servername = servername.TrimStart(@"\".ToCharArray()).TrimEnd(@"\".ToCharArray());

				if (isCSR)
				{
					printerType = PrinterConnectionType.CSR;
				}
				else
				{
					printerType = PrinterConnectionType.SSR;
				}
			}

			// This must run after servername is set, because ServerPath reads it.
			printerDisplayName = GetPrinterDisplayName(printerName, ServerPath);

			// get driver name
			using (PrintServer ps = printerType == PrinterConnectionType.Local ? new PrintServer() : new PrintServer(ServerPath))
			using (PrintQueue pq = new PrintQueue(ps, printerName))
			{
				// The constructor opens the print server and queue, so it throws if the queue
				// cannot be reached; the driver name is read here once.
				driverName = pq.QueueDriver.Name;
			}
		}

		/// <summary>
		/// Get display name of printer. Since various style of printer name is
		/// passed to printerinfo, this name is pruned into sama name.
		/// eg.
		/// Server name  Printer Resource Name                      printerDisplayName(Output)
		/// NULL         myhost\myprinter	                        myprinter
		/// myserver     myserver\myshared-printername              mysherad-printername
		/// myserver     Remote printer at \\myserver\myprinter     myprinter
		/// </summary>
		/// <param name="printerName">printer name</param>
		/// <param name="serverPath">server path</param>
		private string GetPrinterDisplayName(string printerName, string serverPath)
		{
			string displayName = printerName;

			// The substring starts one character past the last backslash, so it keeps the printer
			// name alone, as in the example above.
			if (printerName.Contains("Remote printer at"))
			{
				// for remote printers "printername" is parsed from printer option function.
				displayName = printerName.Substring(printerName.LastIndexOf(@"\") + 1);
			}
			else if (String.IsNullOrEmpty(serverPath))
			{
				// for local
				using (PrintServer localPS = new PrintServer())
				{
					// Matching is case-insensitive on "localhost\" so that a queue name given with
					// the local server prefix is shortened to the bare name.
					string endServerPath = localPS.Name + @"\";
					if (printerName.StartsWith(endServerPath, true, null))
					{
						// if printer name starts with servername + '\', server name is taken and persent
						// remaining printer name as a display name
						displayName = printerName.Remove(0, endServerPath.Length);
					}
				}
			}
			else if (!String.IsNullOrEmpty(serverPath))
			{
				// Get printer name alone without the server part
				string localPrinterName = printerName;
				if (printerName.Contains(@"\"))
				{
					localPrinterName = printerName.Substring(printerName.LastIndexOf(@"\") + 1);
				}

				displayName = serverPath + @"\" + localPrinterName;
			}
			return displayName;
		}

		private enum PrinterConnectionType
		{
			Local = 0,
			CSR = 1,
			SSR = 2,
		}
	}
}
