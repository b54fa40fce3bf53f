/*
 * Collects the settings applied to one per-page set, from print mode and duplex through tray,
 * media, staple and punch, together with the list of pages they cover. Equality and hashing look
 * only at print mode, tray bin, staple finish, punch and duplex. The per-page-set mode, binding,
 * media fields, tab type, staple end and page list are ignored by both.
 */
using PrintTicketLib;
using PrintTicketLib.Device.PrintTicketSchema;
using System;
using System.Collections.Generic;

namespace PrintTicketLib.Device.PrintSettingsData
{
    // Job per page set data class
    public class JobPerPageSetData
    {
        public JobPerPageSetSchema.EJobPerPageSetMode JobPerPageSetMode { get; set; }
        public JobPerPageSetSchema.EPrintModeOption PrintMode { get; set; }

        public DocumentBindingEdgeData Binding { get; set; }
        public JobPerPageSetSchema.EDuplexOption Duplex { get; set; }
        public PageInputBinData Tray { get; set; }
        public PageMediaTypeData MediaType { get; set; }
        public JobMediaWeightData MediaWeight { get; set; }
        public JobMediaColorData MediaColor { get; set; }
        public JobMediaPrePunchedData MediaPrePunched { get; set; }
        public string MediaTabType { get; set; }

        public JobFinishData Staple { get; set; }
        public JobPunchData Punch { get; set; }
        public JobPerPageSetSchema.EStapleEndOption StapleEnd { get; set; }
        public List<int> PageList { get; set; }

        // Equals function
        public override bool Equals(object perpagesetdata1)
        {
            try
            {
                // An argument of another type becomes null through as, so GetType throws and the
                // catch returns false; a null Tray, Staple or Punch on either side ends the same
                // way.
                if ((perpagesetdata1 != null) &&
                    (perpagesetdata1 as JobPerPageSetData).GetType() == GetType() &&
                    (perpagesetdata1 as JobPerPageSetData).PrintMode.Equals(PrintMode) &&
                    (perpagesetdata1 as JobPerPageSetData).Tray.PageInputBin.Equals(Tray.PageInputBin) &&
                    (perpagesetdata1 as JobPerPageSetData).Staple.JobFinish.Equals(Staple.JobFinish) &&
                    (perpagesetdata1 as JobPerPageSetData).Punch.JobPunch.Equals(Punch.JobPunch) &&
                    (perpagesetdata1 as JobPerPageSetData).Duplex.Equals(Duplex) )
                {
                    return true;
                }
                return false;
            } catch (NullReferenceException)
            {
                return false;
            }
        }

        // GetHashCode
        public override int GetHashCode()
        {
            // No exception is caught here, so Tray, Staple and Punch must be set before hashing; a
            // null PageInputBin alone contributes zero.
            return PrintMode.GetHashCode() ^
                   (Tray.PageInputBin == null ? 0 : Tray.PageInputBin.GetHashCode()) ^
                   Staple.JobFinish.GetHashCode() ^
                   Punch.JobPunch.GetHashCode() ^
                   Duplex.GetHashCode();
        }

    }

}
