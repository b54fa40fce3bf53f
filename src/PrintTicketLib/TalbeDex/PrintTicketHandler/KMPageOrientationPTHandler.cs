/*
 * Reads and writes the page orientation as a devmode named feature of a print ticket, mapping
 * between the orientation enum and ORIENTATION_OPTIONS by index. Both GetData and SetData accept
 * only the enum values 0 and 1 and throw an Exception for anything else. SetData checks the value,
 * deletes the old feature, creates the new one and appends it to the print ticket feature.
 */
using PrintTicketLib.TalbeDex;
using PrintTicketLib.TalbeDex.Schema;
using System;
using System.Xml;

namespace PrintTicketLib.TalbeDex.PrintTicketHandler
{
    public class KMPageOrientationPTHandler : PTHandler
    {

        public KMPageOrientationPTHandler(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }


        public void GetData(KMPageOrientationData pageOrientationData)
        {

            // Null data is ignored here, but SetData has no null check.
            if (pageOrientationData != null)
            {
                String value = "";

                this.GetFeatureOptionValue(PageOrientationDataSchema.ORIENTATION_FEATURE, out value);

                // Only the first two table names are compared. If nothing matches, Orientation
                // keeps the value it had on entry.
                for (PageOrientationDataSchema.EOrientationOption i = PageOrientationDataSchema.EOrientationOption.EOrientationOptionMin; (int)i < 2; i++)
                {
                    if (value == PageOrientationDataSchema.ORIENTATION_OPTIONS[(int)i])
                    {
                        pageOrientationData.Orientation = i;
                        break;
                    }
                }

                // An unmatched name therefore throws only when the earlier Orientation was already
                // out of range. For example, an earlier value of 0 stays 0 and no error is raised.
                if ((int)pageOrientationData.Orientation < 0 ||
                                (int)pageOrientationData.Orientation >= 2)
                {
                    throw new Exception("Invalid orientation option.");
                }

            }
        }

        public void DeleteData()
        {
            this.DeleteFeature(PageOrientationDataSchema.ORIENTATION_FEATURE);
        }


        public void SetData(KMPageOrientationData pageOrientationData)
        {

            // The check runs before DeleteData, so an invalid value leaves the existing feature in
            // the ticket.
            if ((int)pageOrientationData.Orientation < 0 ||
                            (int)pageOrientationData.Orientation >= 2)
            {
                throw new Exception("Invalid Orientation option for a PelroRia printer.");
            }

            DeleteData();
            XmlElement keyNameOrientation = null;
            XmlElement orientationParamRef = null;

            this.CreateDevmodeNamedFeature(PageOrientationDataSchema.ORIENTATION_FEATURE, PageOrientationDataSchema.ORIENTATION_OPTIONS[(int)pageOrientationData.Orientation],
                out keyNameOrientation, out orientationParamRef);
            this.AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, keyNameOrientation);

        }
    }
}
