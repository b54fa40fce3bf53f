/*
 * Reads print job details from a UTF-16 key=value file into public fields: job, pipe, printer and
 * server names, plus paths of helper files. FromFile parses every line, keeps the last value for
 * each known key, builds PrinterInfo from the printer and server values, and initializes help data
 * from the help file entry. Because this is a struct and FromFile assigns to this, it must be
 * called on a variable, not on a copy such as a property value, or the results are lost.
 */
using System;
using System.IO;
using WELTAREL.PrinterLib;
using WELTAREL.PrintPreview.Localization.Help;

namespace WELTAREL.PrintPreviewApp.Model
{
    public struct SystemPrintJobInformation
    {
        /// <summary>
        /// The fields stay null until FromFile succeeds. After that, any key absent from the file
        /// leaves an empty string.
        /// </summary>
        public string JobName;
        public string JobId;
        public PrinterInfo PrinterInfo;
        public string PipeName;
        public string PipeServer;
        public string ServerName;
        public string LocalizationFile;
        public string CapabilitiesFile;
        public string DeviceOptionsFile;
        public string CstFile;
        public string VersionFile;
        public string HelpFile;
        public string DriverIFFile;

        /// <summary>
        /// Returns the filename portion from the full path if it is fully qualified path.
        /// If relative path then the path will be returned.
        /// </summary>
        /// <param name="path"></param>
        /// <returns>filename portion if fully qualified else relative path</returns>
        private string GetRelativePath(string path)
        {
            // A rooted path is cut to its file name, so a full path ending in report.xps becomes
            // report.xps, while relative names pass through unchanged. An ArgumentException from
            // the Path calls, such as one for invalid characters, also returns the input
            // unchanged.
            try
            {
                if (Path.IsPathRooted(path))
                {
                    return Path.GetFileName(path);
                }
            }
            catch (ArgumentException)
            {
            }
            return path;
        }
        /// <summary>
        /// Read the system print job information from the given file
        /// </summary>
        /// <param name="inifile">The file containing system print job information</param>
        /// <returns>True if successfully read the file else false</returns>
        public bool FromFile(string inifile)
        {
            // A missing file returns false and leaves every field as it was.
            if (File.Exists(inifile))
            {
                string jobid = "";
                string pipeName = "";
                string pipeServer = "";
                string printerName = "";
                string printerPort = "";
                string serverName = "";
                string locFile = "";
                string capabilitiesFile = "";
                string deviceOptionsFile = "";
                string cstFile = "";
                string versionFile = "";
                string helpFile = "";
                string driverIFFile = "";
                string jobname = "";
                // The file is read as UTF-16 and split on '\n' only, so any '\r' before a line
                // break stays at the end of that line's value.
                string source = File.ReadAllText(inifile, System.Text.Encoding.Unicode);
                string[] rows = source.Split('\n');
                int index = 0;
                foreach (string row in rows)
                {
                    string[] tmp = row.Split('=');
                    // Lines without '=' are skipped.
                    if (tmp.Length < 2)
                    {
                        continue;
                    }
                    // The value is everything after the first '=', so it may itself contain '='.
                    // Example: k=a=b gives key k and value a=b. The key is matched exactly, with
                    // no trimming or case folding.
                    index = row.IndexOf('=');
                    tmp[1] = row.Substring(index + 1);
                       
                    // Unknown keys are ignored, and a repeated key keeps the value from its last
                    // line.
                    switch (tmp[0])
                    {
                        case iniFileKeys.JobIdKey:
                            jobid = tmp[1];
                            break;
                        case iniFileKeys.PipeNameKey:
                            pipeName = tmp[1];
                            break;
                        case iniFileKeys.PipeServerKey:
                            pipeServer = tmp[1];
                            break;
                        case iniFileKeys.JobNameKey:
                            jobname = GetRelativePath(tmp[1]);
                            break;
                        case iniFileKeys.PrinterNameKey:
                            printerName = tmp[1];
                            break;
                        case iniFileKeys.PrinterPortKey:
                            printerPort = tmp[1];
                            break;
                        case iniFileKeys.ServerNameKey:
                            serverName = tmp[1];
                            break;
                        case iniFileKeys.LocalizationFileKey:
                            locFile = tmp[1];
                            break;
                        case iniFileKeys.CapabilitiesFileKey:
                            capabilitiesFile = tmp[1];
                            break;
                        case iniFileKeys.DeviceOptionsFileKey:
                            deviceOptionsFile = tmp[1];
                            break;
                        case iniFileKeys.CstFileKey:
                            cstFile = tmp[1];
                            break;
                        case iniFileKeys.VersionFileKey:
                            versionFile = tmp[1];
                            break;
                        case iniFileKeys.HelpFileKey:
                            helpFile = tmp[1];
                            break;
                        case iniFileKeys.DriverIFFileKey:
                            driverIFFile = tmp[1];
                            break;
                    }
                }
                // With no server name, the two-argument PrinterInfo constructor is used. Otherwise
                // the last argument is false when the server matches the pipe server and true when
                // it differs.
                if(serverName.Length<1)
                {
                    this.PrinterInfo=new PrinterInfo(printerName, printerPort);
                }
                else if (serverName == pipeServer)
                {
                    this.PrinterInfo = new PrinterInfo(printerName, printerPort, serverName, false);
                }
                else
                {
                    this.PrinterInfo = new PrinterInfo(printerName, printerPort, serverName, true);
                }
                this.JobName = jobname;
                this.JobId = jobid;
                this.PipeName = pipeName;
                this.PipeServer = pipeServer;
                this.ServerName = serverName;
                this.LocalizationFile = locFile;
                this.CapabilitiesFile = capabilitiesFile;
                this.DeviceOptionsFile = deviceOptionsFile;
                this.CstFile = cstFile;
                this.VersionFile = versionFile;
                this.HelpFile = helpFile;
                this.DriverIFFile = driverIFFile;
                // Called even when the file had no help entry, in which case an empty string is
                // passed.
                HelpData.InitializeHelpData(helpFile);
                return true;
            }
            return false;
        }
    }
}
