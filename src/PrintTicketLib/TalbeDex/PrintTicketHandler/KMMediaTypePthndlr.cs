/*
 * Reads and writes a media type held as a devmode named feature in the print ticket, converting
 * between its option string and the EMediaTypeOption enum. GetData sets mediatype to the first
 * enum value whose table entry equals the stored option; with a null argument or no match, the
 * data is left unchanged. SetData deletes the feature and appends a new one built from the table
 * entry at the enum's index, while DeleteData only deletes.
 */
using System;
using System.Xml;
using PrintTicketLib.TalbeDex.Schema;

namespace PrintTicketLib.TalbeDex.PrintTicketHandler
{
    public class KMMediaTypePthndlr : PTHandler
    {
        public KMMediaTypePthndlr(XmlDocument printTicket) : base(ref printTicket)
        {
        }

        public void GetData(KMMediaTypeData pPageMediaTypeData)
        {
            if (pPageMediaTypeData != null)
            {
                String MediaType; 
                GetFeatureOptionValue(KMMediaTypeSchema.MEDIA_TYPE_FEATURE, out MediaType);

                // The enum value is mapped to an index in the option array. This relies on the
                // enum values from MediaTypeAny up to EMediaTypeOptionMax lining up with
                // MEDIA_TYPE_OPTIONS.
                for (KMMediaTypeSchema.EMediaTypeOption i = KMMediaTypeSchema.EMediaTypeOption.MediaTypeAny; i < KMMediaTypeSchema.EMediaTypeOption.EMediaTypeOptionMax; i++)
                {
                    if (MediaType == KMMediaTypeSchema.MEDIA_TYPE_OPTIONS[(int)i])
                    {
                        pPageMediaTypeData.mediatype = i;
                        break;
                    }
                }
            }
        }

        public void SetData(KMMediaTypeData pPageMediaTypeData)
        {
            String strMediaType = KMMediaTypeSchema.MEDIA_TYPE_FEATURE;

            DeleteFeature(strMediaType);

            XmlElement featureMediaType = null;
            XmlElement optionMediaType = null;
            // The argument must be non-null and its mediatype must be a valid index into
            // MEDIA_TYPE_OPTIONS, since both are used here without a check.
            CreateDevmodeNamedFeature(KMMediaTypeSchema.MEDIA_TYPE_FEATURE,
                                                KMMediaTypeSchema.MEDIA_TYPE_OPTIONS[(int)pPageMediaTypeData.mediatype],
                                                out featureMediaType,
                                                out optionMediaType);

            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, featureMediaType);
        }

        public void DeleteData()
        {
            String strMediaType = KMMediaTypeSchema.MEDIA_TYPE_FEATURE;

            DeleteFeature(strMediaType);
        }
    }
}
