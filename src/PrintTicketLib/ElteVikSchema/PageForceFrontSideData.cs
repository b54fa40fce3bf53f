using System.Xml;
using PrintTicketLib;
using PrintTicketLib.ElteVikSchema.PrintTicketHandler;


namespace PrintTicketLib.ElteVikSchema
{
	// This class stores Page Force FrontSide Data
	public class PageForceFrontSideData : IPrintTicketData
	{
        public bool ffside;
		// Constructor
		public PageForceFrontSideData()
		{
			ffside = false;
		}

		// This method gets the force front side slection value
		public bool IsForceFrontSide()
		{
			return ffside;
		}

		// This method sets print data into print ticket file
		public bool ApplyTo(System.Xml.XmlDocument printTicket)
		{
			// Existing data is removed first so applying never duplicates the feature.
			RemoveFrom(printTicket);

			PageForceFrontSidePthndlr pageForceFrontSidePTHandler = new PageForceFrontSidePthndlr(printTicket);
			pageForceFrontSidePTHandler.SetData(this);

			return true;
		}

		// This method sets print data into print ticket file
		public bool ApplyTo(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
		{
			RemoveFrom(printTicket);

			PageForceFrontSidePthndlr pageForceFrontSidePTHandler = new PageForceFrontSidePthndlr(printTicket);
			pageForceFrontSidePTHandler.SetData(this);

            result = EPrintTicketResult.Success;
			return true;
		}

		// This method gets print data from print ticket file
		public bool RetrieveFrom(System.Xml.XmlDocument printTicket)
		{
			// Reads into a temporary object and copies only the flag.
			PageForceFrontSideData data = new PageForceFrontSideData();

			PageForceFrontSidePthndlr pageForceFrontSidePTHandler = new PageForceFrontSidePthndlr(printTicket);
			pageForceFrontSidePTHandler.GetData(data);
			
			ffside = data.ffside;

			return true;
		}

		// This method gets print data from print ticket file
		public bool RetrieveFrom(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
		{
			PageForceFrontSideData data = new PageForceFrontSideData();

			PageForceFrontSidePthndlr pageForceFrontSidePTHandler = new PageForceFrontSidePthndlr(printTicket);
			pageForceFrontSidePTHandler.GetData(data);
			
			ffside = data.ffside;
            result = EPrintTicketResult.Success;
			return true;
		}

		// This method removes print data from print ticket file
		public bool RemoveFrom(System.Xml.XmlDocument printTicket)
		{
			PageForceFrontSidePthndlr pageForceFrontSidePTHandler = new PageForceFrontSidePthndlr(printTicket);
			pageForceFrontSidePTHandler.DeleteData();

			return true;
		}

		// This method removes print data from print ticket file
		public bool RemoveFrom(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
		{
			PageForceFrontSidePthndlr pageForceFrontSidePTHandler = new PageForceFrontSidePthndlr(printTicket);
			pageForceFrontSidePTHandler.DeleteData();
            result = EPrintTicketResult.Success;
			return true;
		}
	}
}
