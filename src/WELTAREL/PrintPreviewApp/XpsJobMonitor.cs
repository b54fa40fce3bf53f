/*
 * Feeds XPS files from the current directory into the preview application as print jobs. Start
 * picks the first installed print queue whose name contains one of two candidate strings. For each
 * file matching a resource-defined pattern, it writes a small hook file describing the job and
 * hands that file to the controller's AddJob. If no queue matches, no file is processed.
 */
namespace WELTAREL.PrintPreviewApp
{
	using WELTAREL.PrintPreview;
	using WELTAREL.PrinterLib;
	using WELTAREL.XpsDocument;
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Printing;
	using System.Text;

	public class XpsJobMonitor
	{
		private static string fileMask = Localization.StringResources.bgo();

		private static string hookFile = Localization.StringResources.bgp();

		private static string[] printerNames = new string[] { Localization.StringResources.bgq(), Localization.StringResources.bgr() };

		private static string trace_eventTypeImageCompleted = Localization.StringResources.Λ();

		private static string trace_eventTypeJobCompleted = Localization.StringResources.Ξ();

		private static string trace_eventTypeJobQueued = Localization.StringResources.Θ();

		private PrintPreviewController appController;

		private string printerName;

		private string currentDirectory;

		private bool isStarted;

		public XpsJobMonitor(PrintPreviewController appController)
		{
			this.appController = appController;
			// Captured once, so later changes to the working directory do not affect Start.
			this.currentDirectory = Directory.GetCurrentDirectory();
		}

		public void Start()
		{
			Trace.WriteLine(string.Format(Localization.StringResources.bgw(), (object) this.currentDirectory));
			this.printerName = this.FindPrinterName();
			if ((this.printerName == null) || (this.printerName.Length == 0))
			{
				Trace.WriteLine(string.Format(Localization.StringResources.bgx(), (object[]) printerNames));
			}
			else
			{
				this.isStarted = true;
				string[] files = Directory.GetFiles(this.currentDirectory, Localization.StringResources.bgy() + fileMask);
				foreach (string str in files)
				{
					this.AddXpsFile(str);
				}
			}
		}

		public void Stop()
		{
			if (this.isStarted)
			{
				Trace.WriteLine(Localization.StringResources.bgv());
				this.isStarted = false;
			}
		}

		private void AddXpsFile(string xpsFileFullPath)
		{
			// The hook path comes from a resource. A relative path resolves against the current
			// working directory, and FileMode.Create overwrites any earlier copy.
			using (FileStream stream = new FileStream(hookFile, FileMode.Create))
			{
				string str = string.Format(Localization.StringResources.bgt(), new object[] { trace_eventTypeJobQueued, DateTime.Now.Millisecond, trace_eventTypeImageCompleted, xpsFileFullPath, trace_eventTypeJobCompleted, this.printerName });
				// Written as UTF-16 little-endian text without a byte-order mark.
				byte[] bytes = Encoding.Unicode.GetBytes(str);
				stream.Write(bytes, 0, bytes.Length);
			}
			// AddJob must finish reading the hook file before it returns, because the file is
			// deleted right after and the next file reuses the same path.
			this.appController.AddJob(hookFile);
			Trace.WriteLine(string.Format(Localization.StringResources.bgu(), (object) xpsFileFullPath));
			File.Delete(hookFile);
		}

		private string FindPrinterName()
		{
			string name = null;
			bool flag = false;
			using (PrintServer server = new PrintServer())
			{
				using (PrintQueueCollection queues = server.GetPrintQueues())
				{
					// Candidates are tried in order, so a queue matching an earlier candidate
					// wins. Contains is an ordinal, case-sensitive test, and null is returned when
					// nothing matches.
					foreach (string str2 in printerNames)
					{
						foreach (PrintQueue queue in queues)
						{
							if (queue.Name.Contains(str2))
							{
								name = queue.Name;
								flag = true;
								break;
							}
						}
						if (flag)
						{
							break;
						}
					}
				}
			}
			Trace.WriteLine(string.Format(Localization.StringResources.bgs(), (object) name));
			return name;
		}
	}
}
