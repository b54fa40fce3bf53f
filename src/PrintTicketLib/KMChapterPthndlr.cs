/*
 * Reads and writes the chapter setting of a print ticket XML document in two pieces. One is a
 * named feature carrying the option, with a nested text feature whose scored property refers to a
 * parameter. The other is a parameter-init element holding the page list as one string. Set
 * deletes both pieces, builds the feature from the option and the init element from the page list,
 * then appends both. Get reads the option and, only when it is ON, parses the page text back into
 * numbers. Delete removes the feature and the parameter init together.
 */
namespace PrintTicketLib
{
    using PrintTicketLib.Device.PTHandler;
    using PrintTicketLib.TalbeDex.Schema;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Xml;

    public class KMChapterPthndlr : PrintTicketLib.PTHandler
    {
        public KMChapterPthndlr(XmlDocument printTicket) : base(ref printTicket)
        {
        }

        public void Get(ref ChapterData data)
        {
            try
            {
                data.ChapterOption = this.GetChapterOption();
                // Pages are read only for ON; for any other option, data.ChapterPages keeps
                // whatever it held before.
                if (data.ChapterOption == KMChapterSchema.EChapterOption.ON)
                {
                    data.ChapterPages = new List<int>(this.GetChapterPages());
                }
            }
            catch (Exception)
            {
                // Any exception while reading resets the option to Min; ChapterPages is left as it
                // was.
                data.ChapterOption = KMChapterSchema.EChapterOption.EChapterOptionMin;
            }
        }

        public void Set(ref ChapterData data)
        {
            // Deleting first prevents duplicate chapter features or init elements after repeated
            // Set calls.
            this.Delete();
            XmlElement node = this.getChapter(data.ChapterOption);
            XmlElement element2 = this.getChapter(data.ChapterPages);
            base.AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, node);
            base.AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, element2);
        }

        public void Delete()
        {
            base.DeleteFeature(KMChapterSchema.CHAPTER_FEATURE);
            base.DeleteParamInit(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, KMChapterSchema.CHAPTER_PARAM_INIT);
        }

        private KMChapterSchema.EChapterOption GetChapterOption()
        {
            KMChapterSchema.EChapterOption chapterOption = KMChapterSchema.EChapterOption.EChapterOptionMin;
            string str;
            base.GetFeatureOptionValue(KMChapterSchema.CHAPTER_FEATURE, out str);
            StripNamespacePrefix(ref str);
            // Only the first two option entries are tried, so an unmatched or missing option
            // yields Min.
            for (int i = 0; i < 2; i++)
            {
                if (str == KMChapterSchema.CHAPTER_OPTIONS[i])
                {
                    chapterOption = (KMChapterSchema.EChapterOption) i;
                    break;
                }
            }
            return chapterOption;
        }

        private int[] GetChapterPages()
        {
            string text1;
            GetDevmodeValue(KMChapterSchema.CHAPTER_TEXT_FEATURE, KMChapterSchema.CHAPTER_SCORED_PROP, out text1);
            // The devmode text is parsed as a number range list, which is how the page string
            // written by the list overload of getChapter is read back.
            return Device.PTHandler.NumberRangeParser.GetNumberListFromRange(text1);
        }

        private XmlElement getChapter(KMChapterSchema.EChapterOption chapterOption)
        {
            XmlElement parent;
            XmlElement element2;
            // The option's index selects its name in CHAPTER_OPTIONS, so the enum must stay in
            // step with that table.
            base.CreateDevmodeNamedFeature(KMChapterSchema.CHAPTER_FEATURE, KMChapterSchema.CHAPTER_OPTIONS[(int) chapterOption], out parent, out element2);
            XmlElement element3;
            XmlElement element4;
            base.CreateDevmodeFeatureElements(KMChapterSchema.CHAPTER_TEXT_FEATURE, out element3, out element4);
            XmlElement element5;
            base.CreateNamedElement(KMChapterSchema.CHAPTER_SCORED_PROP, out element5);
            XmlElement text;
            // The scored property holds only a reference to CHAPTER_PARAM_INIT; the page text
            // itself lives in the init element built by the other overload.
            base.CreateParamRefElement(KMChapterSchema.CHAPTER_PARAM_INIT, out text);
            element5.AppendChild(text);
            element4.AppendChild(element5);
            parent.AppendChild(element3);
            return parent;
        }

        private XmlElement getChapter(List<int> chapterPageList)
        {
            // Separator from StringTable.pe(), placed only between entries. For example, [3, 7, 9]
            // gives 3, separator, 7, separator, 9, with no trailing separator.
            string str = PrintTicketHandlers.StringTable.pe();
            XmlElement element;
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < chapterPageList.Count; i++)
            {
                builder.Append(chapterPageList[i]);
                if (i < (chapterPageList.Count - 1))
                {
                    builder.Append(str);
                }
            }
            // An empty list produces an empty string value; the init element is typed xsi:string.
            base.CreateParamInitElement(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, KMChapterSchema.CHAPTER_PARAM_INIT, "xsi:string", builder.ToString(), out element);
            return element;
        }
    }
}
