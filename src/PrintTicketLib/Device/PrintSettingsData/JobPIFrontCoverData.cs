/*
 * Holds a job's front cover settings (a mode, a tray name and a page count) and copies them to and
 * from a print ticket XML document. Every public read, write or remove builds a new
 * JobPIFrontCoverPTHandler around the given document and calls its Get, Set or Delete. Reading
 * fills a fresh object first and copies its three values into this one only when that step reports
 * success. The private steps return true and Success unless the handler throws.
 */
using PrintTicketLib;
using PrintTicketLib.Device.PrintTicketSchema;
using System;
using System.Xml;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class JobPIFrontCoverData : IPrintTicketData
    {
        public JobPIFrontCoverData()
        {
        }

        public JobPICoverSchema.EJobPICoverModeOption JobPIFrontCoverMode { get; set; }
        public string JobPIFrontCoverTray { get; set; }
        public int JobPIFrontCoverPages { get; set; }

        // Equals function
        public override bool Equals(object obj)
        {
            // The types must match exactly, so a subclass instance never equals a base instance;
            // string.Equals lets two null tray names count as equal.
            if (obj != null &&
                obj.GetType() == GetType() &&
                  (obj as JobPIFrontCoverData).JobPIFrontCoverMode.Equals(JobPIFrontCoverMode) &&
                  (obj as JobPIFrontCoverData).JobPIFrontCoverPages.Equals(JobPIFrontCoverPages) &&
                  string.Equals((obj as JobPIFrontCoverData).JobPIFrontCoverTray, JobPIFrontCoverTray))
            {
                return true;
            }
            return false;
        }

        // GetHashCode
        public override int GetHashCode()
        {
            // Built only from the values Equals compares, so equal objects hash alike.
            return JobPIFrontCoverMode.GetHashCode() ^
                   JobPIFrontCoverPages.GetHashCode() ^
                   (JobPIFrontCoverTray == null ? 0 : JobPIFrontCoverTray.GetHashCode());
        }

        //----------------------------------------
        // IPrintTicketData impl

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            // The result value is dropped; only the success flag is returned.
            return RetrieveFrom(printTicket, out result);
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Reading into a separate object keeps this instance unchanged if the handler throws
            // partway through Get.
            JobPIFrontCoverData data = new JobPIFrontCoverData();

            result = EPrintTicketResult.Success;
            bool isSuccessful = RetrieveFrom(data, printTicket, out result);
            if (isSuccessful == true)
            {
                JobPIFrontCoverMode = data.JobPIFrontCoverMode;
                JobPIFrontCoverPages = data.JobPIFrontCoverPages;
                JobPIFrontCoverTray = data.JobPIFrontCoverTray;
            }

            return isSuccessful;
        }

        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return ApplyTo(printTicket, out result);
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The handler's Set receives this very instance, not a copy; because the ref points at
            // the local variable, a handler that reassigned it would leave this object untouched.
            JobPIFrontCoverData data = this;
            return ApplyTo(data, printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Removal goes through DeleteFrom, which deletes the feature through a fresh handler.
            return DeleteFrom(printTicket, out result);
        }
        
        //------------------------------
        // Internal helpers

        private bool RetrieveFrom(JobPIFrontCoverData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            GetHandler(printTicket).Get(ref data);

            result = EPrintTicketResult.Success;
            return true;
        }

        private bool ApplyTo(JobPIFrontCoverData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            GetHandler(printTicket).Set(ref data);

            result = EPrintTicketResult.Success;
            return true;
        }

        private bool DeleteFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            GetHandler(printTicket).Delete();

            result = EPrintTicketResult.Success;
            return true;
        }
        
        //------------------------------

        private IPrintTicketHandler<JobPIFrontCoverData> GetHandler(XmlDocument printTicket)
        {
            // A new handler is created for every call, so nothing about the document is kept
            // between calls.
            return new Device.PTHandler.JobPIFrontCoverPTHandler(printTicket);
        }
    }
}
