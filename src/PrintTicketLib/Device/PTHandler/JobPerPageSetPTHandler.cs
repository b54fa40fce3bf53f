/*
 * Reads, writes and removes a numbered series of per-page-set entries in a print ticket. Each
 * entry is stored as one comma-separated parameter string named JOBPERPAGESET_FEATURE followed by
 * an index that starts at 1. Get and Delete both walk the indices upward from 1 and stop at the
 * first index with no non-empty value, so the series must be contiguous. Set deletes the whole
 * series, turns each collection entry into an element through SetPerPage, and appends it under the
 * PRINTTICKET_NAME feature, using the collection key as the index. GetPerPage reverses SetPerPage
 * by splitting the string and reading fields at the fixed positions held in the *_MODEL_INDEX
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using PrintTicketLib;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketLib.Device.PTHandler
{
    public class JobPerPageSetPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<JobPerPageSetCollectionData>
    {
        // Hidden strings: each value is its own name.
        private const string KMENGINE_VERSION = "KMENGINE_VERSION";

        /// <summary>
        /// These are the field positions in the comma-separated string, and SetPerPage writes
        /// fields in this order. The page list starts at position 12 and runs to the end of the
        /// string.
        /// </summary>
        private static int JOBPERPAGESETPRINTMODE_MODEL_INDEX = 0;
        private static int JOBPERPAGESETDOCUMENTBINDING_MODEL_INDEX = 1;
        private static int JOBPERPAGESETDUPLEX_MODEL_INDEX = 2;
        private static int JOBPERPAGESETBIN_MODEL_INDEX = 3;
        private static int JOBPERPAGESETMEDIATYPE_MODEL_INDEX = 4;
        private static int JOBPERPAGESETMEDIAWEIGHT_MODEL_INDEX = 5;
        private static int JOBPERPAGESETMEDIACOLOR_MODEL_INDEX = 6;
        private static int JOBPERPAGESETPREPUCH_MODEL_INDEX = 7;
        private static int JOBPERPAGESETMEDIATABTYPE_MODEL_INDEX = 8;
        private static int JOBPERPAGESETSTAPLE_MODEL_INDEX = 9;
        private static int JOBPERPAGESETPUNCH_MODEL_INDEX = 10;
        private static int JOBPERPAGESETSTAPLEEND_MODEL_INDEX = 11;
        private static int JOBPERPAGESETPAGES_MODEL_INDEX = 12;

        /// <summary>
        /// Split separator for GetPerPage, also used there to rejoin the page-list fields.
        /// </summary>
        private static string[] delims = new string[] { "," };
        #region IPrintTicketHandler Members

        /// <summary>
        /// The base constructor takes the ticket by reference, and the handler's reads and writes
        /// go through base-class helpers working on that document.
        /// </summary>
        public JobPerPageSetPTHandler(XmlDocument printTicket)
            : base(ref printTicket)
        {

        }
        /// <summary>
        /// Collects entries keyed by their index, 1, 2, 3 and so on, until GetPerPage returns null.
        /// If entries 1, 2 and 4 exist, only 1 and 2 are added, because the walk stops at the gap
        /// at 3.
        /// </summary>
        public void Get(ref JobPerPageSetCollectionData data)
        {
            int jobPerPageSetIndex = 1;//Start with 1
            while (true)
            {
                JobPerPageSetData oJobPerPageSetData = GetPerPage(jobPerPageSetIndex);
                if (oJobPerPageSetData == null)
                    break;
                
                data.AddToCollection(jobPerPageSetIndex, oJobPerPageSetData);
                jobPerPageSetIndex++;
            }

        }

        /// <summary>
        /// Every existing numbered entry is deleted first, so entries from an earlier write that
        /// the new collection does not replace are removed. The collection keys become the index
        /// suffixes, so they need to start at 1 and be contiguous for Get and Delete to find them
        /// all.
        /// </summary>
        public void Set(ref JobPerPageSetCollectionData data)
        {
            Delete();
            XmlElement oNode;

            foreach (KeyValuePair<int, JobPerPageSetData> item in data.JobPerPageSetCollection)
            {
                oNode = SetPerPage(item.Key, item.Value);
                AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, (XmlNode)oNode);

            }


        }
        /// <summary>
        /// Deletes entries from index 1 upward. A value that is empty after the namespace prefix is
        /// stripped ends the walk, so any entries after a gap are left in place.
        /// </summary>
        public void Delete()
        {
            int nJobPerPageSetIndex = 1;

            while (true)
            {
                string strJobPerPageSet;

                GetParamInitValue(String.Format("{0}{1}",
                            JobPerPageSetSchema.JOBPERPAGESET_FEATURE,
                            nJobPerPageSetIndex), out strJobPerPageSet);
                StripNamespacePrefix(ref strJobPerPageSet);

                if (strJobPerPageSet.Length <= 0)
                    break;

                DeleteKMParamInit(String.Format("{0}{1}",
                            JobPerPageSetSchema.JOBPERPAGESET_FEATURE,
                            nJobPerPageSetIndex));
                nJobPerPageSetIndex++;

            }

  
        }

        #endregion

        #region Set

        /// <summary>
        /// Builds the twelve fixed fields in position order, then the page numbers, with commas
        /// between all of them. Print mode, duplex, staple end and prepunched are written as the
        /// option string at their enum value. Binding, staple and punch go through
        /// PTSettingsConvert.Convert first. Tray, media type, weight, color and tab type are
        /// written as held. For pages 1, 3 and 5 the string ends with ",1,3,5". An empty page list
        /// leaves a trailing comma, which gives an empty thirteenth field.
        /// </summary>
        private XmlElement SetPerPage(Int32 jobPerPageSet, JobPerPageSetData data)
        {

            string strComma            = ",";

            XmlElement oNode;

            StringBuilder oPerPageData = new StringBuilder();

            oPerPageData.Append(JobPerPageSetSchema.JOBPERPAGESETPRINTMODE_OPTIONS[(Int32)data.PrintMode]);
            oPerPageData.Append(strComma);
            oPerPageData.Append(JobPerPageSetSchema.JOBPERPAGESETDOCUMENTBINDING_OPTIONS[(Int32)PTSettingsConvert.Convert(data.Binding.BindingEdge)]);
            oPerPageData.Append(strComma);
            oPerPageData.Append(JobPerPageSetSchema.JOBPERPAGESETDUPLEX_OPTIONS[(Int32)data.Duplex]);
            oPerPageData.Append(strComma);
            // These text fields are written unescaped, so they must contain no comma, because
            // GetPerPage reads every later field by its position after splitting on commas.
            oPerPageData.Append(data.Tray.PageInputBin);
            oPerPageData.Append(strComma);
            oPerPageData.Append(data.MediaType.PageMediaType);
            oPerPageData.Append(strComma);
            oPerPageData.Append(data.MediaWeight.JobMediaWeight);
            oPerPageData.Append(strComma);
            oPerPageData.Append(data.MediaColor.JobMediaColor);
            oPerPageData.Append(strComma);
            oPerPageData.Append(JobMediaPrePunchedSchema.JOBMEDIAPREPUNCHED_OPTIONS[(Int32)data.MediaPrePunched.JobMediaPrePunchedMode]);
            oPerPageData.Append(strComma);
            oPerPageData.Append(data.MediaTabType);
            oPerPageData.Append(strComma);
            oPerPageData.Append(JobPerPageSetSchema.JOBPERPAGESETSTAPLE_OPTIONS[(Int32)PTSettingsConvert.Convert(data.Staple.JobFinish)]);
            oPerPageData.Append(strComma);
            oPerPageData.Append(JobPerPageSetSchema.JOBPERPAGESETPUNCH_OPTIONS[(Int32)PTSettingsConvert.Convert(data.Punch.JobPunch)]);
            oPerPageData.Append(strComma);
            oPerPageData.Append(JobPerPageSetSchema.JOBPERPAGESETSTAPLEEND_OPTIONS[(Int32)data.StapleEnd]);
            oPerPageData.Append(strComma);
            // A comma follows every page except the last, so no separator trails the list.
            for (int i = 0; i < data.PageList.Count; i++)
            { 
                oPerPageData.Append(data.PageList[i]);
                if(i<data.PageList.Count-1)
                    oPerPageData.Append(strComma);

            }
            // The parameter name is the feature name with the index appended, and Set appends the
            // returned element under the ticket feature.
            CreateKmParamInitElement(String.Format("{0}{1}",
                    JobPerPageSetSchema.JOBPERPAGESET_FEATURE,
                    jobPerPageSet),
                    KMENGINE_VERSION,
                    oPerPageData.ToString(),
                    out oNode);
            return oNode;

        }
        #endregion
        #region Get
        /// <summary>
        /// Returns null when the indexed value is empty after the prefix is stripped, and Get
        /// treats that as the end of the series. A non-empty value must split into at least
        /// thirteen fields, since position 12 is always read. StringSplitOptions.None keeps empty
        /// fields so that positions stay aligned.
        /// </summary>
        private JobPerPageSetData GetPerPage(Int32 jobPerPageSet)
        {
            JobPerPageSetData oJobPerPageSetData = null;
            string strKMParamInit;
            string[] strSplitInit;

            GetParamInitValue(String.Format("{0}{1}",
                        JobPerPageSetSchema.JOBPERPAGESET_FEATURE,
                        jobPerPageSet), out strKMParamInit);
            StripNamespacePrefix(ref strKMParamInit);

            if (strKMParamInit.Length > 0)
            {

                strSplitInit = strKMParamInit.Split(delims, StringSplitOptions.None);

                oJobPerPageSetData = new JobPerPageSetData();
                oJobPerPageSetData.PrintMode = GetJobPerPageSetPrintMode(strSplitInit[JOBPERPAGESETPRINTMODE_MODEL_INDEX]);
                oJobPerPageSetData.Binding = GetJobPerPageSetBindingEdge(strSplitInit[JOBPERPAGESETDOCUMENTBINDING_MODEL_INDEX]);
                oJobPerPageSetData.Duplex = GetJobPerPageSetDuplex(strSplitInit[JOBPERPAGESETDUPLEX_MODEL_INDEX]);
                oJobPerPageSetData.Tray = GetJobPerPageSetTray(strSplitInit[JOBPERPAGESETBIN_MODEL_INDEX]);
                oJobPerPageSetData.MediaType = GetJobPerPageSetMediaType(strSplitInit[JOBPERPAGESETMEDIATYPE_MODEL_INDEX]);
                oJobPerPageSetData.MediaWeight = GetJobPerPageSetMediaWeight(strSplitInit[JOBPERPAGESETMEDIAWEIGHT_MODEL_INDEX]);
                oJobPerPageSetData.MediaColor = GetJobPerPageSetMediaColor(strSplitInit[JOBPERPAGESETMEDIACOLOR_MODEL_INDEX]);
                oJobPerPageSetData.MediaPrePunched = GetJobPerPageSetMediaPunched(strSplitInit[JOBPERPAGESETPREPUCH_MODEL_INDEX]);
                oJobPerPageSetData.MediaTabType    = GetJobPerPageSetTabType(strSplitInit[JOBPERPAGESETMEDIATABTYPE_MODEL_INDEX]);
                oJobPerPageSetData.Staple = GetJobPerPageSetStaple(strSplitInit[JOBPERPAGESETSTAPLE_MODEL_INDEX]);
                oJobPerPageSetData.Punch = GetJobPerPageSetPunch(strSplitInit[JOBPERPAGESETPUNCH_MODEL_INDEX]);
                oJobPerPageSetData.StapleEnd = GetJobPerPageSetStapleEnd(strSplitInit[JOBPERPAGESETSTAPLEEND_MODEL_INDEX]);
                // Splitting also broke the page list apart, so fields 12 onward are joined back
                // with commas before range parsing. For example, fields "1", "3" and "5" are
                // passed to the parser as "1,3,5".
                string strPagesStringRange = strSplitInit[JOBPERPAGESETPAGES_MODEL_INDEX];
                for (int i = JOBPERPAGESETPAGES_MODEL_INDEX + 1; i < strSplitInit.Length; i++)
                {
                    strPagesStringRange += delims[0];
                    strPagesStringRange += strSplitInit[i].ToString();
                }
                oJobPerPageSetData.PageList = new List<int>(NumberRangeParser.GetNumberListFromRange(strPagesStringRange));
                // Any entry found is marked On, since the string carries no mode field of its own.
                oJobPerPageSetData.JobPerPageSetMode = JobPerPageSetSchema.EJobPerPageSetMode.On;
                
            }

            return oJobPerPageSetData;
        }

        /// <summary>
        /// Scans the mode option strings from index 0 up to EJobPerPageSetModeMax minus one and
        /// returns the first exact, case-sensitive match cast to the enum. With no match,
        /// EJobPerPageSetModeMin is returned. Print mode, duplex and staple end below follow the
        /// same pattern.
        /// </summary>
        private JobPerPageSetSchema.EJobPerPageSetMode GetJobPerPageSetMode(string print)
        {
            // we want to be 0 if not found
            JobPerPageSetSchema.EJobPerPageSetMode estatus = JobPerPageSetSchema.EJobPerPageSetMode.EJobPerPageSetModeMin;

            for (int i = 0; i < (int)(JobPerPageSetSchema.EJobPerPageSetMode.EJobPerPageSetModeMax); i++)
            {
                if (print == JobPerPageSetSchema.JOBPERPAGESETMODE_OPTIONS[i])
                {
                    estatus = (JobPerPageSetSchema.EJobPerPageSetMode)i;
                    break;
                }
            }
            return estatus;
        }

        private JobPerPageSetSchema.EPrintModeOption GetJobPerPageSetPrintMode(string printMode)
        {
            // we want to be 0 if not found
            JobPerPageSetSchema.EPrintModeOption estatus = JobPerPageSetSchema.EPrintModeOption.EPrintModeOptionMin;

            for (int i = 0; i < (int)(JobPerPageSetSchema.EPrintModeOption.EPrintModeOptionMax); i++)
            {
                if (printMode == JobPerPageSetSchema.JOBPERPAGESETPRINTMODE_OPTIONS[i])
                {
                    estatus = (JobPerPageSetSchema.EPrintModeOption)i;
                    break;
                }
            }
            return estatus;
        }

        /// <summary>
        /// The binding edge is set only on a match, after the schema option is mapped through
        /// PTSettingsConvert.Convert. With no match, the returned object keeps whatever default its
        /// constructor gives.
        /// </summary>
        private DocumentBindingEdgeData GetJobPerPageSetBindingEdge(string binding)
        {
            // we want to be 0 if not found
            JobPerPageSetSchema.EDocumentBindingOption estatus = JobPerPageSetSchema.EDocumentBindingOption.EDocumentBindingOptionMin;

            DocumentBindingEdgeData oDocumentBindingEdgeData = new DocumentBindingEdgeData();
            for (int i = 0; i < (int)(JobPerPageSetSchema.EDocumentBindingOption.EDocumentBindingOptionMax); i++)
            {
                if (binding == JobPerPageSetSchema.JOBPERPAGESETDOCUMENTBINDING_OPTIONS[i])
                {
                    estatus = (JobPerPageSetSchema.EDocumentBindingOption)i;
                    oDocumentBindingEdgeData.BindingEdge = PTSettingsConvert.Convert(estatus);
                    break;
                }
            }
            return oDocumentBindingEdgeData;
        }

        private JobPerPageSetSchema.EDuplexOption GetJobPerPageSetDuplex(string duplex)
        {
            // we want to be 0 if not found
            JobPerPageSetSchema.EDuplexOption estatus = JobPerPageSetSchema.EDuplexOption.EDuplexOptionMin;

            for (int i = 0; i < (int)(JobPerPageSetSchema.EDuplexOption.EDuplexOptionMax); i++)
            {
                if (duplex == JobPerPageSetSchema.JOBPERPAGESETDUPLEX_OPTIONS[i])
                {
                    estatus = (JobPerPageSetSchema.EDuplexOption)i;
                    break;
                }
            }
            return estatus;
        }

        /// <summary>
        /// Tray, media type, weight and color are not matched against any list, and the raw field
        /// text is wrapped in its data object as it is.
        /// </summary>
        private PageInputBinData GetJobPerPageSetTray(string strTray)
        {
            PageInputBinData oPageInputBinData = new PageInputBinData();
            oPageInputBinData.PageInputBin = strTray;

            return oPageInputBinData;
        }

        private PageMediaTypeData GetJobPerPageSetMediaType(string strMediaType)
        {

            PageMediaTypeData oPageMediaTypeData = new PageMediaTypeData();
            oPageMediaTypeData.PageMediaType = strMediaType;

            return oPageMediaTypeData;
        }

        private JobMediaWeightData GetJobPerPageSetMediaWeight(string strMediaWeight)
        {

            JobMediaWeightData oJobMediaWeightData = new JobMediaWeightData();
            oJobMediaWeightData.JobMediaWeight = strMediaWeight;

            return oJobMediaWeightData;
        }

        private JobMediaColorData GetJobPerPageSetMediaColor(string strMediaColor)
        {

            JobMediaColorData oJobMediaColorData = new JobMediaColorData();
            oJobMediaColorData.JobMediaColor = strMediaColor;

            return oJobMediaColorData;
        }

        /// <summary>
        /// Unlike the other lookups there is no Min fallback here, so an unmatched string leaves
        /// JobMediaPrePunchedMode at the data object's default.
        /// </summary>
        private JobMediaPrePunchedData GetJobPerPageSetMediaPunched(string strMediaPunched)
        {

            JobMediaPrePunchedData oJobMediaPrePunchedData = new JobMediaPrePunchedData();
            for (int i = 0; i < (int)(JobMediaPrePunchedSchema.EJobMediaPrePunchedOption.EJobMediaPrePunchedOptionMax); i++)
            {
                if (strMediaPunched == JobMediaPrePunchedSchema.JOBMEDIAPREPUNCHED_OPTIONS[i])
                {
                    oJobMediaPrePunchedData.JobMediaPrePunchedMode = (JobMediaPrePunchedSchema.EJobMediaPrePunchedOption)i;
                    break;
                }
            }

            return oJobMediaPrePunchedData;
        }

        /// <summary>
        /// The tab-type field is returned unchanged.
        /// </summary>
        private string GetJobPerPageSetTabType(string strMediaTabType)
        {
            return strMediaTabType;
        }
        /// <summary>
        /// Staple and punch follow the binding pattern: the option index is converted through
        /// PTSettingsConvert.Convert and stored only on a match, and otherwise the object keeps its
        /// default.
        /// </summary>
        private JobFinishData GetJobPerPageSetStaple(string JobStaple)
        {
            JobFinishData oJobFinishData = new JobFinishData();
            JobPerPageSetSchema.EJobFinishOption estatus = JobPerPageSetSchema.EJobFinishOption.EStapleOptionnMin;

            for (int i = 0; i < (int)(JobPerPageSetSchema.EJobFinishOption.EStapleOptionMax); i++)
            {
                if (JobStaple == JobPerPageSetSchema.JOBPERPAGESETSTAPLE_OPTIONS[i])
                {
                    estatus = (JobPerPageSetSchema.EJobFinishOption)i;
                    oJobFinishData.JobFinish = PTSettingsConvert.Convert(estatus);
                    break;
                }
            }
            return oJobFinishData;
        }

        private JobPunchData GetJobPerPageSetPunch(string JobPunch)
        {
            JobPunchData oJobPunchData = new JobPunchData();

            JobPerPageSetSchema.EJobPunchOption estatus = JobPerPageSetSchema.EJobPunchOption.EPunchOptionMin;

            for (int i = 0; i < (int)(JobPerPageSetSchema.EJobPunchOption.EPunchOptionMax); i++)
            {
                if (JobPunch == JobPerPageSetSchema.JOBPERPAGESETPUNCH_OPTIONS[i])
                {
                    estatus = (JobPerPageSetSchema.EJobPunchOption)i;
                    oJobPunchData.JobPunch = PTSettingsConvert.Convert(estatus);
                    break;
                }
            }
            return oJobPunchData;
        }

        /// <summary>
        /// Returns EStapleEndOptionMin when the string matches none of the staple-end options, so
        /// an unrecognised value and the Min option read back the same.
        /// </summary>
        private JobPerPageSetSchema.EStapleEndOption GetJobPerPageSetStapleEnd(string stapleEnd)
        {
            // we want to be 0 if not found
            JobPerPageSetSchema.EStapleEndOption estatus = JobPerPageSetSchema.EStapleEndOption.EStapleEndOptionMin;

            for (int i = 0; i < (int)(JobPerPageSetSchema.EStapleEndOption.EStapleEndOptionMax); i++)
            {
                if (stapleEnd == JobPerPageSetSchema.JOBPERPAGESETSTAPLEEND_OPTIONS[i])
                {
                    estatus = (JobPerPageSetSchema.EStapleEndOption)i;
                    break;
                }
            }
            return estatus;
        }
        
        #endregion

    }
}
