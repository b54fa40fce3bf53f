/*
 * Reads single print-ticket settings out of an XML document, one setting type per Get overload,
 * with reads on one instance run one at a time. Both constructors end by storing a delegate that
 * yields the ticket: either the caller's own delegate, or a private method returning a document
 * kept from construction. Each Get creates a new setting object, takes the instance's private
 * lock, fetches the ticket through the delegate and lets that object's RetrieveFrom fill it, then
 * passes the boolean straight back. Any exception from fetching or reading is caught inside the
 * lock, leaving the out parameter null and the result false.
 */
using System;
using System.Xml;

using PrintTicketLib;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.TalbeDex;
using PrintTicketLib.Device.PrintSettingsData;



namespace WELTAREL.PrintTicketLib.Settings
{
    /// <summary>
    /// Gives serialized access to many print-ticket settings. Every Get locks the same object, so
    /// only one read against the ticket runs at a time per instance.
    /// </summary>
    public class XpsPrintSettings : IXpsPrintSettings
    {
        /// <summary>
        /// Supplies the ticket to read; it is called again on every Get, so each read sees whatever
        /// document it returns at that moment.
        /// </summary>
        private GetPrintTicketDelegate mGetPrintTicket;
        /// <summary>
        /// Assigned only by the XmlDocument constructor. With the delegate constructor it stays
        /// null and is not read, because reads then go through the caller's delegate instead of
        /// GetPrintTicketFromLocal.
        /// </summary>
        private XmlDocument mPrintTicket;
        /// <summary>
        /// One lock covers every Get, so reads of different settings on the same instance also wait
        /// for each other.
        /// </summary>
        private object mSyncObject = new object();
		
        /// <summary>
        /// Use this constructor when the ticket can change between reads; the delegate is called
        /// under the lock for each read.
        /// </summary>
        public XpsPrintSettings(GetPrintTicketDelegate GetPrintTicket)
        {
            // The delegate is stored as given and not checked. If it is null, each later Get
            // throws NullReferenceException inside its try when invoking it, so every read returns
            // false with null data.
            this.mGetPrintTicket = GetPrintTicket;
        }
        /// <summary>
        /// Use this constructor to wrap a fixed document; reads go through GetPrintTicketFromLocal
        /// and always see this same document.
        /// </summary>
        public XpsPrintSettings(XmlDocument pt)
        {
            // Only the reference is stored, so changes made to the same XmlDocument elsewhere are
            // visible to later reads through this instance.
            this.mPrintTicket = pt;
            // Storing the local reader as the delegate lets every Get invoke mGetPrintTicket the
            // same way, whichever constructor ran.
            this.mGetPrintTicket = GetPrintTicketFromLocal;
        }

        /// <summary>
        /// Fits GetPrintTicketDelegate so it can be held in mGetPrintTicket. It takes no lock of
        /// its own; within this class it is only reached through the delegate call, which every Get
        /// makes while holding mSyncObject.
        /// </summary>
        private XmlDocument GetPrintTicketFromLocal()
        {
            // The field is not reassigned after construction, so this returns the document passed
            // to the constructor on every call.
            return this.mPrintTicket;
        }
        /// <summary>
        /// Every Get follows one pattern: it creates a fresh object, reads it under the lock and
        /// returns the read's result. If anything throws, data becomes null and the method returns
        /// false.
        /// </summary>
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobNameData data)
        {
            // Starting at false means the exception path needs no assignment of its own: a throw
            // before RetrieveFrom returns leaves ret at false.
            bool ret = false;
            // Created before the lock so the out parameter is always assigned, even if the read
            // later fails.
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobNameData();

            // mSyncObject is private, so only other Get calls on this same instance wait here.
            // Code elsewhere holding the same XmlDocument can still change it mid-read, and two
            // instances wrapping one document do not exclude each other.
            lock (mSyncObject)
            {
                try
                {
                    // The delegate is called inside the lock and inside the try, so an exception
                    // from fetching the ticket is also caught.
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    // On an exception the caller gets null data, so check both the return value
                    // and data before using it.
                    data = null;
                }
            }
            // Returns false after an exception. After a normal read it returns the object's own
            // success flag, and data is kept even when that flag is false.
            return ret;
        }
        /// <summary>
        /// Same pattern as above: one fresh object, one locked read, and null with false on an
        /// exception.
        /// </summary>
        public bool Get(out global::PrintTicketLib.TalbeDex.PerPageData data)
        {
            bool ret = false;
            // The object is constructed outside the try, as in every overload, so an exception
            // from a setting constructor is not caught and escapes Get instead of giving false.
            data = new global::PrintTicketLib.TalbeDex.PerPageData();
            lock (mSyncObject)
            {
                try
                {
                    // The delegate runs while the lock is held, so a slow delegate delays every
                    // other Get on this instance until it returns.
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            // ret is a local of this call, so reading it after the lock is released cannot pick up
            // another thread's result.
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobFrontCoverData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobFrontCoverData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    // Assigning null drops the fresh object along with whatever values it held
                    // when the throw happened, so a failed read never hands back a half-filled
                    // object.
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobBackCoverData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobBackCoverData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobMediaColorData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobMediaColorData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobMediaWeightData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobMediaWeightData();
            lock (mSyncObject)
            {
                try
                {
                    // RetrieveFrom is called with only the ticket, so any EPrintTicketResult the
                    // object produces stays inside it; Get passes on nothing but the boolean.
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobPIFrontCoverData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobPIFrontCoverData();
            lock (mSyncObject)
            {
                try
                {
                    // An exception from the delegate and one from RetrieveFrom land in the same
                    // catch, so false with null data does not tell the caller which step failed.
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobPIBackCoverData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobPIBackCoverData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobChapterData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobChapterData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobOHPData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobOHPData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        /// <summary>
        /// This collection is also read as a whole inside a single lock, so it sees one ticket
        /// consistently.
        /// </summary>
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobPerPageSetCollectionData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobPerPageSetCollectionData();
            lock (mSyncObject)
            {
                try
                {
                    // Any values the collection already holds when its read throws are discarded
                    // with it by the null assignment below.
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        /// <summary>
        /// Reads folding through JobFoldingData.RetrieveFrom, which always returns true unless it
        /// throws.
        /// </summary>
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobFoldingData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobFoldingData();
            lock (mSyncObject)
            {
                try
                {
                    // Worked case: RetrieveFrom fills a temporary JobFoldingData, copies
                    // JobFolding, JobFoldingType and JobFoldingPages into data and returns true,
                    // so this overload returns true with all three set. Only a throw from the
                    // delegate or the handler gives null and false.
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        /// <summary>
        /// Reads finishing through JobFinishData.RetrieveFrom, which returns true unless it throws;
        /// a throw gives null and false here.
        /// </summary>
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobFinishData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobFinishData();
            lock (mSyncObject)
            {
                try
                {
                    // JobFinishData.RetrieveFrom copies only JobFinish into data. A caller can
                    // then test data.IsEnabled, which is false exactly when the read left
                    // JobFinish at EJobFinishOptionMin.
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        /// <summary>
        /// Reads center erase; the result is true unless the handler throws, which gives null and
        /// false here.
        /// </summary>
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobCenterEraseData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobCenterEraseData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobPunchData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobPunchData();
            lock (mSyncObject)
            {
                try
                {
                    // The lock block releases the lock when it exits, including after the catch
                    // has run, so one failed read does not block later Gets on this instance.
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobTwoColorData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobTwoColorData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobLayoutData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobLayoutData();
            lock (mSyncObject)
            {
                try
                {
                    // The lock is taken per call, so a caller reading several settings in a row
                    // releases and takes it again each time, and another thread's Get can run in
                    // between.
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobTonerSaveData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobTonerSaveData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobImageShiftData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobImageShiftData();
            lock (mSyncObject)
            {
                try
                {
                    // A C# lock can be re-entered by the thread that holds it, so a delegate that
                    // calls a Get on this instance from the same thread proceeds. A delegate that
                    // waits on another thread calling Get here would block, because that thread
                    // cannot take the lock until this call finishes.
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobMediaPrePunchedData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobMediaPrePunchedData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobFeedDirectionData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobFeedDirectionData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.JobDriverColorSelectData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.JobDriverColorSelectData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        /// <summary>
        /// Same locked read pattern for the binding edge.
        /// </summary>
        public bool Get(out  global::PrintTicketLib.Device.PrintSettingsData.DocumentBindingEdgeData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.DocumentBindingEdgeData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.DocumentCollateData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.DocumentCollateData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        /// <summary>
        /// Same locked read pattern for duplex.
        /// </summary>
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.PageDuplexData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.PageDuplexData();
            lock (mSyncObject)
            {
                try
                {
                    // Only the duplex object is read here; settings that go with duplex, such as
                    // the binding edge, need their own Get calls and their own passes through the
                    // lock.
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.PageForceFrontSideData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.PageForceFrontSideData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.PageInputBinData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.PageInputBinData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        /// <summary>
        /// Same locked read pattern for the media size.
        /// </summary>
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.PageMediaSizeData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.PageMediaSizeData();
            lock (mSyncObject)
            {
                try
                {
                    // The named media size and the custom media size use separate data types and
                    // calls, so a caller wanting both makes two Gets and checks each result and
                    // out value on its own.
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        /// <summary>
        /// The custom media size is read separately from the named size above, each under its own
        /// lock; two calls can see different tickets if the delegate's document changes between
        /// them.
        /// </summary>
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.PageCustomMediaSizeData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.PageCustomMediaSizeData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.PageMediaTypeData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.PageMediaTypeData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.PageOrientationData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.PageOrientationData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.PageOutputBinData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.PageOutputBinData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.PageOutputColorData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.PageOutputColorData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.PageCopiesData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.PageCopiesData();
            lock (mSyncObject)
            {
                try
                {
                    // The copies object is read like the others; whether RetrieveFrom reports
                    // false for a ticket without this setting depends on that type, and this
                    // method passes its flag through unchanged.
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        public bool Get(out global::PrintTicketLib.Device.PrintSettingsData.PageResolutionData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.Device.PrintSettingsData.PageResolutionData();
            lock (mSyncObject)
            {
                try
                {
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            return ret;
        }
        /// <summary>
        /// Same locked read pattern as the other getters.
        /// </summary>
        public bool Get(out global::PrintTicketLib.TalbeDex.SybeTecData data)
        {
            bool ret = false;
            data = new global::PrintTicketLib.TalbeDex.SybeTecData();
            lock (mSyncObject)
            {
                try
                {
                    // This overload has the same shape as the others: to add a setting type, copy
                    // one overload and change only the out parameter type and the constructor
                    // call, keeping construction outside and the delegate call inside the lock and
                    // try.
                    ret = data.RetrieveFrom(mGetPrintTicket());
                }
                catch (Exception e)
                {
                    data = null;
                }
            }
            // The result here is the object's own flag, or false if an exception was caught.
            return ret;
        }
    }
}
