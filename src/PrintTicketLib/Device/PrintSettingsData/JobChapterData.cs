/*
 * Holds a chapter mode and a list of chapter page numbers, and moves them in and out of a print
 * ticket XML document. It does this through a JobChapterPTHandler created fresh for each call.
 * RetrieveFrom fills a new instance through the handler's Get and copies it into this one. ApplyTo
 * passes this instance to Set, and RemoveFrom calls Delete. Each reports Success and returns true
 * once the handler call returns, and an exception from the handler reaches the caller. Equals and
 * GetHashCode compare the mode and the pages element by element, in order.
 */
using System;
using System.Xml;
using PrintTicketLib.Device.PTHandler;
using PrintTicketLib.Device.PrintTicketSchema;
using System.Collections.Generic;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class JobChapterData : IPrintTicketData
    {
        private JobChapterSchema.EJobChapterOption jobChapter;
        /// <summary>
        /// Order matters: Equals and GetHashCode treat the same pages in a different order as
        /// different.
        /// </summary>
        private List<Int32> chapterPageList;

        public JobChapterSchema.EJobChapterOption ChapterMode
        {
            get { return jobChapter; }
            set { jobChapter = value; }
        }

        public List<Int32> ChapterPageList
        {
            get { return chapterPageList; }
            set { chapterPageList = value; }
        }

        public JobChapterData()
        {
            chapterPageList = new List<int>();
        }

        /// <summary>
        /// The exact runtime types must match, so a derived-type instance never equals a
        /// JobChapterData.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool ret = ((obj != null) && (obj.GetType() == this.GetType()));
            if (ret)
            {
                JobChapterData data = obj as JobChapterData;
                // Counts are compared first so the index loop cannot run past either list. For
                // example, [1,5] against [1,5,9] is unequal here without looping.
                if ((data.ChapterMode == this.ChapterMode) && (data.ChapterPageList.Count == this.ChapterPageList.Count))
                {
                    for (var i = 0; i < data.ChapterPageList.Count; i++)
                    {
                        if (data.ChapterPageList[i] != this.ChapterPageList[i])
                        {
                            ret = false;
                            break;
                        }
                    }
                }
                else
                {
                    ret = false;
                }
            }
            return ret;
        }

        public override int GetHashCode()
        {
            // Combines the mode with each page in order, so equal instances hash alike.
            int hash = this.ChapterMode.GetHashCode();
            foreach (var page in this.ChapterPageList)
            {
                // unchecked lets the multiply wrap instead of throwing in a checked context. For
                // example, a mode hash of 1 with pages [2] gives (1*31)^2 = 29.
                hash = unchecked((hash * 31) ^ page.GetHashCode());
            }
            return hash;
        }

        public bool RetrieveFrom(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.RetrieveFrom(printTicket, out result);
        }
        public bool RetrieveFrom(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Reading into a temporary leaves this instance untouched unless Retrieve returns
            // true.
            JobChapterData data = new JobChapterData();
            bool ret;
            if (ret = Retrieve(data, printTicket, out result))
            {
                this.ChapterMode = data.ChapterMode;
                // The list reference is taken over from the temporary, not copied element by
                // element.
                this.ChapterPageList = data.ChapterPageList;
            }
            return ret;
        }

        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.ApplyTo(printTicket, out result);
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return this.SetValue(this, printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return this.RemoveValue(printTicket, out result);
        }

        /// <summary>
        /// Success is fixed here; the result does not reflect what the handler found in the ticket.
        /// </summary>
        private bool Retrieve(JobChapterData printSettingsData, XmlDocument printTicket, out EPrintTicketResult result)
        {
            this.GetHandler(printTicket).Get(ref printSettingsData);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool SetValue(JobChapterData printSettingsData, XmlDocument printTicket, out EPrintTicketResult result)
        {
            this.GetHandler(printTicket).Set(ref printSettingsData);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool RemoveValue(XmlDocument printTicket, out EPrintTicketResult result)
        {
            this.GetHandler(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// A new handler wraps the given document on every call, so this class keeps no handler
        /// between operations.
        /// </summary>
        private IPrintTicketHandler<JobChapterData> GetHandler(XmlDocument printTicket)
        {
            return new JobChapterPTHandler(printTicket);
        }
    }
}
