/*
 * Holds one page orientation value and moves it between this object and an XML print ticket. Each
 * public operation builds a new PageOrientationPTHandler over the given document, so no handler or
 * document is kept between calls. Retrieval reads into a fresh instance and copies the orientation
 * across only on success, applying writes this instance's value, and removal deletes the setting
 * from the document. The overloads without a result parameter forward to the ones with it and
 * discard the result.
 */
using System;
using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PTHandler;

namespace PrintTicketLib.Device.PrintSettingsData
{
	/// <summary>
	/// Implements the processing logic for page orientation Print Ticket settings
	/// <see cref="IPrintTicketData"/>
	/// </summary>
	public class PageOrientationData : IPrintTicketData
	{
        #region Private
        /// <summary>
        /// Backs Orientation and starts at the enum's zero value until it is set or retrieved.
        /// </summary>
        private PageOrientationDataSchema.EOrientationOption orientationOption;
		#endregion

		#region Public

		#region Properties

        /// <summary>
        /// Page orientation
        /// </summary>
        public PageOrientationDataSchema.EOrientationOption Orientation
        {
            get { return orientationOption; }
            set { orientationOption = value; }
        }

		#endregion
		
		#region Constructors

		public PageOrientationData() {}
		#endregion
		
		#region Overrides

		#region Instance Methods

        /// <summary>
        /// Equality needs the exact same runtime type, so a subclass instance never equals a
        /// PageOrientationData, and only Orientation is compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ( (obj != null) &&
                     (obj.GetType() == this.GetType()) &&
                     (((PageOrientationData)obj).Orientation.Equals(Orientation)) );
        }

        /// <summary>
        /// The hash depends only on the orientation, so two instances that Equals calls equal
        /// give the same hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return Orientation.GetHashCode();
        }

		#endregion
		#endregion

		#region Instance Methods

        public bool RetrieveFrom(System.Xml.XmlDocument printTicket)
		{
			EPrintTicketResult result;
			return RetrieveFrom(printTicket, out result);
		}
		
		public bool RetrieveFrom(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
		{
            // Reading into a separate instance leaves this object's orientation unchanged unless
            // the retrieval reports success.
            PageOrientationData newPowerSaveTimerDataObj = new PageOrientationData();

            bool retVal = PerformRetrieveFrom(newPowerSaveTimerDataObj, printTicket, out result);
			if (retVal)
			{
				Orientation = newPowerSaveTimerDataObj.Orientation;
			}
			
			return retVal;
		}

		public bool ApplyTo(System.Xml.XmlDocument printTicket)
		{
			EPrintTicketResult result;
			return ApplyTo(printTicket, out result);
		}
		
		public bool ApplyTo(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
		{
			return PerformApplyTo(this, printTicket, out result);
		}
        public bool RemoveFrom(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            return PerformRemoveFrom(printTicket, out result);
        }
	
		#endregion
	
        #region Private
        /// <summary>
        /// The handler's Get fills the target from the document, and the result is set to Success
        /// and true is returned whenever the call completes without an exception.
        /// </summary>
        private bool PerformRetrieveFrom(PageOrientationData target, System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            IPrintTicketHandler<PageOrientationData> ptHandler = CreateHandler(printTicket);
            ptHandler.Get(ref target);
            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// ApplyTo passes this instance, so the handler writes this object's current orientation
        /// into the document.
        /// </summary>
        private bool PerformApplyTo(PageOrientationData target, XmlDocument printTicket, out EPrintTicketResult result)
        {
            IPrintTicketHandler<PageOrientationData> ptHandler = CreateHandler(printTicket);
            ptHandler.Set(ref target);
            result = EPrintTicketResult.Success;
            return true;
        }
        private bool PerformRemoveFrom(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            IPrintTicketHandler<PageOrientationData> ptHandler = CreateHandler(printTicket);
            ptHandler.Delete();
            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// A new handler is made for each call and is bound only to the document passed in.
        /// </summary>
        private IPrintTicketHandler<PageOrientationData> CreateHandler(XmlDocument printTicket)
        {
            return new PageOrientationPTHandler(printTicket);
        }
        #endregion
        #endregion
	}
}
