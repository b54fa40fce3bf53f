/*
 * Holds a job's per-page-set entries keyed by an integer index, plus a reverse map from each page
 * number to the keys of the entries whose PageList contains it. AddToCollection keeps the two in
 * step. Lookups go either through the entries directly or through the reverse map, and a page may
 * belong to several entries. RetrieveFrom, ApplyTo and RemoveFrom move the collection to and from
 * a print ticket XML document, each call through a new JobPerPageSetPTHandler.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using PrintTicketLib;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PTHandler;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class JobPerPageSetCollectionData : IPrintTicketData
    {
        #region IPrintTicketData Members
        private Dictionary<int, JobPerPageSetData> m_jobPPSetCollection;
        /// <summary>
        /// Maps a page number to the collection keys covering it. No method here removes from these
        /// lists.
        /// </summary>
        private Dictionary<int, List<int>> m_logicalPageToPPSDIndexMap;
        /// <summary>
        /// Assigning a new dictionary through this setter replaces the entries but leaves the page
        /// map as it was.
        /// </summary>
        public Dictionary<int, JobPerPageSetData> JobPerPageSetCollection
        {
            get { return m_jobPPSetCollection; }
            set { m_jobPPSetCollection = value; }
        }

        public Dictionary<int, List<int>> LogicalPageToPerPageSetDataMap
        {
            get { return m_logicalPageToPPSDIndexMap; }
        }

        public JobPerPageSetCollectionData()
        {
            this.m_jobPPSetCollection = new Dictionary<int, JobPerPageSetData>();
            this.m_logicalPageToPPSDIndexMap = new Dictionary<int, List<int>>();
        }

        /// <summary>
        /// Adds the index to every page of the entry and creates a list on a page's first
        /// appearance. An entry at 0 with pages {1, 2} and one at 3 with pages {2, 5} give 1→[0],
        /// 2→[0, 3] and 5→[3].
        /// </summary>
        private void UpdatePageNumberInfo(JobPerPageSetData perPageSetData, int perPageSetDataIndex)
        {
            List<int> perPageSetDataIndexList;
            foreach (int pageNum in perPageSetData.PageList)
            {
                //we should ensure all index of overlap page numbers are contained in m_logicalPageToPPSDIndexMap.
                if (m_logicalPageToPPSDIndexMap.ContainsKey(pageNum))
                {
                    m_logicalPageToPPSDIndexMap[pageNum].Add(perPageSetDataIndex);
                }
                else
                {
                    perPageSetDataIndexList = new List<int>();
                    perPageSetDataIndexList.Add(perPageSetDataIndex);
                    m_logicalPageToPPSDIndexMap[pageNum] = perPageSetDataIndexList;
                }
            }
        }

        public void AddToCollection(int pageIndex, JobPerPageSetData perPageSetData)
        {
            // The indexer overwrites an entry already stored under this key instead of throwing,
            // and the key is still added to each page's list.
            m_jobPPSetCollection[pageIndex] = perPageSetData;
            UpdatePageNumberInfo(perPageSetData, pageIndex);
        }

        /// <summary>
        /// 1. If two or more per page set contain the same page number, then we select the first.
        /// 2. set mode is off, not return this jobPPSetData.
        /// </summary>
        /// <param name="pageNum"></param>
        /// <returns></returns>
        public JobPerPageSetData GetJobPerPageSetData(int pageNum)
        {
            JobPerPageSetData perPageSet;
            // Entries are scanned in the dictionary's enumeration order, and those whose mode is
            // not On are skipped. A page covered only by entries that are off yields null.
            foreach (KeyValuePair<int, JobPerPageSetData> item in this.m_jobPPSetCollection)
            {
                perPageSet = item.Value;
                if (perPageSet.PageList.Contains(pageNum)
                    && perPageSet.JobPerPageSetMode == JobPerPageSetSchema.EJobPerPageSetMode.On)
                {
                    return perPageSet;
                }
            }

            return null;
        }

        /// <summary>
        /// If some pages were contained in two or more per page set object, 
        /// we should also return the index of these per page set.
        /// </summary>
        /// <param name="pageNum"></param>
        /// <returns></returns>
        public List<int> GetJobPerPageSetDataIndexList(int pageNum)
        {
            // Returns the map's own list, not a copy, so changes made by the caller alter the map.
            // A page in no entry yields null, not an empty list.
            if (m_logicalPageToPPSDIndexMap.ContainsKey(pageNum))
            {
                return m_logicalPageToPPSDIndexMap[pageNum];
            }

            return null;
        }

        /// <summary>
        /// Unlike GetJobPerPageSetData, this ignores the mode and returns every covering entry in
        /// map order. With the example above, page 2 gives the entries at 0 and 3.
        /// </summary>
        public List<JobPerPageSetData> GetJobPerPageSetDataList(int pageNum)
        {
            List<JobPerPageSetData> jobPerPageSetDataList = null;
            if (m_logicalPageToPPSDIndexMap.ContainsKey(pageNum))
            {
                jobPerPageSetDataList = new List<JobPerPageSetData>();
                foreach (int pageIndex in m_logicalPageToPPSDIndexMap[pageNum])
                {
                    jobPerPageSetDataList.Add(m_jobPPSetCollection[pageIndex]);
                }
               
            }

            return jobPerPageSetDataList;
        }

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RetrieveFrom(printTicket, out result);
        }

       
        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Reading into a fresh instance and adopting its two dictionaries only when getData
            // succeeds leaves this object untouched otherwise.
            JobPerPageSetCollectionData data = new JobPerPageSetCollectionData();

            bool bResult = getData(data, printTicket, out result);
            if (bResult)
            {
                this.JobPerPageSetCollection = data.JobPerPageSetCollection;
                this.m_logicalPageToPPSDIndexMap = data.LogicalPageToPerPageSetDataMap;
            }

            return bResult;
        }

        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return ApplyTo(printTicket, out result);
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The handler's Set receives this instance itself, so it writes the live collection.
            JobPerPageSetCollectionData data = this;

            return setData(data, printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return removeData(printTicket, out result);
        }

        public override bool Equals(object obj)
        {
            // Equal means the same concrete type, the same entry count and, for each key of obj,
            // the same key here with an entry whose Equals holds. The page map is not compared.
            bool isEqual = (obj == null || obj.GetType() != this.GetType()) ? false : true;

            JobPerPageSetCollectionData jobPPSetData = obj as JobPerPageSetCollectionData;

            if (isEqual && jobPPSetData.JobPerPageSetCollection.Count != this.JobPerPageSetCollection.Count)
            {
                isEqual = false;
            }

            if (isEqual)
            {
                foreach (int pos in jobPPSetData.JobPerPageSetCollection.Keys)
                {
                    if (!this.JobPerPageSetCollection.ContainsKey(pos)
                        || !jobPPSetData.JobPerPageSetCollection[pos].Equals(this.JobPerPageSetCollection[pos]))
                    {
                        isEqual = false;
                        break;
                    }
                }
            }
            return isEqual;
        }

        public override int GetHashCode()
        {
            // Uses the entry count, which Equals compares first, so equal objects hash alike.
            return this.JobPerPageSetCollection.Count;
        }

        #endregion

        private bool getData(JobPerPageSetCollectionData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Success and true are reported whenever the handler returns; an exception from it
            // reaches the public caller.
            handlerUnit(printTicket).Get(ref data);
            result = EPrintTicketResult.Success;

            return true;
        }

        private bool setData(JobPerPageSetCollectionData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            handlerUnit(printTicket).Set(ref data);
            result = EPrintTicketResult.Success;

            return true;
        }

        private bool removeData(XmlDocument printTicket, out EPrintTicketResult result)
        {
            handlerUnit(printTicket).Delete();
            result = EPrintTicketResult.Success;

            return true;
        }

        private IPrintTicketHandler<JobPerPageSetCollectionData> handlerUnit(XmlDocument printTicket)
        {
            // A new handler is built on the given document for each call, so no handler state
            // carries over between calls.
            return new JobPerPageSetPTHandler(printTicket);
        }
    }
}
