/*
 * Reads and writes the job chapter setting of a print ticket XML document, which is stored as two
 * pieces: a named feature holding the chapter option and a parameter-init element holding the
 * chapter page list as text. Get reads the option first and parses the page list only when the
 * option is On. Set calls Delete to remove both pieces, builds new elements from the data, and
 * appends each one to the print ticket feature, so repeated calls replace the elements instead of
 * adding more.
 */
using PrintTicketHandlers;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace PrintTicketLib.Device.PTHandler
{
    public class JobChapterPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<JobChapterData>
    {
        public JobChapterPTHandler(XmlDocument printTicket) : base(ref printTicket) { }

        public void Get(ref JobChapterData data)
        {
            try
            {
                // The mode is read first because the page list is only read when the mode is On.
                data.ChapterMode = GetJobChapterOption();

                if (data.ChapterMode == JobChapterSchema.EJobChapterOption.On)
                {
                    // The parsed array is copied into a new list that replaces
                    // data.ChapterPageList. When the mode is not On, the list already on data is
                    // left as it was.
                    data.ChapterPageList = new List<int>(GetJobChapterList());
                }
            }
            catch (Exception)
            {
                // Any exception, whether from reading the option or from parsing the page range,
                // falls back to EJobChapterOptionMin. A parse failure happens before the
                // assignment, so ChapterPageList is left unchanged.
                data.ChapterMode = JobChapterSchema.EJobChapterOption.EJobChapterOptionMin;
            }
        }

        public void Set(ref JobChapterData data)
        {
            this.Delete();
            XmlElement jobChapter = this.SetJobChapterOption(data.ChapterMode);
            // The list element is written whatever the mode is, so ChapterPageList must be
            // non-null even when chapters are off.
            XmlElement jobChapterList = this.SetJobChapterList(data.ChapterPageList);
            this.AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, jobChapter);
            this.AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, jobChapterList);
        }

        public void Delete()
        {
            base.DeleteKmFeature(JobChapterSchema.JOBCHAPTER_FEATURE);
            base.DeleteKMParamInit(JobChapterSchema.JOBCHAPTER_TEXT_FEATURE);
        }

        private JobChapterSchema.EJobChapterOption GetJobChapterOption()
        {
            JobChapterSchema.EJobChapterOption jcOption = JobChapterSchema.EJobChapterOption.EJobChapterOptionMin;
            string keyValue;
            this.GetKmFeatureValue(JobChapterSchema.JOBCHAPTER_FEATURE, out keyValue);
            // The prefix is stripped so the value can be compared with the bare option names in
            // JOBCHAPTER_OPTIONS.
            this.StripNamespacePrefix(ref keyValue);

            // Only the first two table entries are tried, and the index of the match is cast to
            // the enum, so table order must match enum order. A match at entry 1 gives
            // (EJobChapterOption)1, and no match keeps the Min value.
            for (int i = 0; i < 2; i++)
            {
                if (keyValue == JobChapterSchema.JOBCHAPTER_OPTIONS[i])
                {
                    jcOption = (JobChapterSchema.EJobChapterOption)i;
                    break;
                }
            }
            return jcOption;
        }

        private int[] GetJobChapterList()
        {
            string chapterValue;
            this.GetParamInitValue(JobChapterSchema.JOBCHAPTER_TEXT_FEATURE, out chapterValue);
            return NumberRangeParser.GetNumberListFromRange(chapterValue);
        }

        private XmlElement SetJobChapterOption(JobChapterSchema.EJobChapterOption chapterOption)
        {
            XmlElement jobChapter;
            XmlElement jobChapterParamRef;
            // The option name is found by indexing the table with the enum value, so a value past
            // the table end throws here. The returned parameter reference is not used.
            this.CreateKmNamedFeature(
                JobChapterSchema.JOBCHAPTER_FEATURE,
                JobChapterSchema.JOBCHAPTER_OPTIONS[(int)chapterOption],
                out jobChapter,
                out jobChapterParamRef);
            return jobChapter;
        }

        /// <summary>
        /// Joins the page numbers with the item separator that NumberRangeParser reads them back
        /// with, with no separator after the last one. An empty list yields an empty string.
        /// </summary>
        private XmlElement SetJobChapterList(List<int> chapterPageList)
        {
            string defaultInitValue = StringTable.pe();
            XmlElement jobChapterPgMode;

            StringBuilder chapterPage = new StringBuilder();
            // For the list [3, 7], the loop appends 3 and a separator (0 < 1), then appends 7 with
            // no separator (1 is not < 1).
            for (int i = 0; i < chapterPageList.Count; i++)
            {
                chapterPage.Append(chapterPageList[i]);
                if (i < chapterPageList.Count - 1)
                {
                    chapterPage.Append(defaultInitValue);
                }
            }

            CreateKmParamInitElement(JobChapterSchema.JOBCHAPTER_TEXT_FEATURE, StringTable.XPSDrvDef_Int32Type(), chapterPage.ToString(), out jobChapterPgMode);
            return jobChapterPgMode;
        }
    }
}
