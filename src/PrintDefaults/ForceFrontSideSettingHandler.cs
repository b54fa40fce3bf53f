/*
 * Wraps one PageForceFrontSideData value so it can be written into a print ticket XML document,
 * compared against a ticket, and checked for whether force-front-side is on. The data is fixed at
 * construction, either passed in or read from a ticket, and every later call reads that same
 * instance.
 */
using System;

using PrintTicketLib.ElteVikSchema;
using System.Xml;
using PrintTicketLib.TalbeDex;
using PrintSettingLibrary;

namespace PrintDefaults
{ 
    class ForceFrontSideSettingHandler : IPrintSettingSetterEvaluator, IPrintSettingApplicator, IPrintSettingComparer, IPrintSettingEvaluator
    {
        #region members
        protected PageForceFrontSideData forceFrontSideData;
        #endregion

        #region constructors
        /// <summary>
        /// Throws a plain Exception on null, so later calls can use forceFrontSideData without null
        /// checks.
        /// </summary>
        public ForceFrontSideSettingHandler(PageForceFrontSideData data)
        {
            if (data != null)
            {
                forceFrontSideData = data;
            }
            else
            {
                throw new Exception("The PageForceFrontSideData cannot be NULL.");
            }
        }

        /// <summary>
        /// Reads the held data from the given ticket, so the handler starts from that ticket's
        /// current force-front-side state.
        /// </summary>
        public ForceFrontSideSettingHandler(XmlDocument pt)
        {
            PageForceFrontSideData data = new PageForceFrontSideData();
            data.RetrieveFrom(pt);
            forceFrontSideData = data;
        }
        #endregion

        #region PrintSettingApplicator Members
        /// <summary>
        /// Applies the setting to the PrintTicket.
        /// </summary>
        /// <param name="pt"></param>
        public void Apply(ref XmlDocument pt)
        {

            forceFrontSideData.ApplyTo(pt);
        }
        #endregion

        #region PrintSettingComparer member
        /// <summary>
        /// Reads a fresh copy from the ticket and compares only the force-front-side flag with the
        /// held one. It returns true when both are on or both are off; no other field of the data
        /// takes part.
        /// </summary>
        public bool IsApplied(XmlDocument pt)
        {
            PageForceFrontSideData data = new PageForceFrontSideData();
            data.RetrieveFrom(pt);
            if (data.IsForceFrontSide() == forceFrontSideData.IsForceFrontSide())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region PrintSettingEvaluator member
        /// <summary>
        /// True exactly when the held data reports force-front-side.
        /// </summary>
        public bool IsEnabled()
        {
            if (forceFrontSideData.IsForceFrontSide())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
