using PrintTicketLib.TalbeDex.Schema;
using PrintTicketLib.TalbeDex.PrintTicketHandler;
using System;
using System.Xml;

namespace PrintTicketLib.TalbeDex
{
    /// <summary>
    /// Class for extraction or application of user print settings on the PrintTicket.
    /// </summary>
    public class KMPrintQualityResolutionData : IPrintTicketData
    {
        /// <summary>
        /// XPS dimensions are generally in 1/96ths of an inch, regardless of actual printer resolution.
        /// </summary>
        public const double kXPSUnitsPerInch = 96.0;
        public const double kMmPerInch = 25.4;

        #region Instance Fields
        //--------------------------------------------------------------------
        // Public data members
        //--------------------------------------------------------------------

        /// <summary>
        /// Value that indicates the print quality/resolution.
        /// </summary>
        public KMPrintQualityResolutionSchema.EPrintQualityResolutionOption
                                                qualityResolution;
        #endregion
        
        #region Constructors
        //--------------------------------------------------------------------
        // Constructors
        //--------------------------------------------------------------------

        public KMPrintQualityResolutionData()
        {
            // Initialise to default values.
            qualityResolution =
                    KMPrintQualityResolutionSchema.EPrintQualityResolutionOption.DPI_600;
        }
        #endregion

        #region Conversion Between Dots and Millimeters

        /// <summary>
        /// Divides dots by the printer DPI to get inches, then scales to 96 per inch. At 600 DPI,
        /// 600 dots gives 96.0.
        /// </summary>
        public double ToXPS(int dots)
        {
            // Convert to XPS units
            return ToDpi96Units(dots) * kXPSUnitsPerInch;
        }

        /// <summary>
        /// The input is in thousandths of a millimetre despite its name. For example, 25400 becomes
        /// 25.4 mm, which is 1 inch, which is 96.0.
        /// </summary>
        public double ToXPSFromMm1000(int mm100)
        {
            return mm100 / 1000.0 / kMmPerInch * kXPSUnitsPerInch;
        }
        
        /// <summary>
        /// The result is in hundredths of a millimetre. At 600 DPI, 600 dots gives 1 inch, which is
        /// 2540.0.
        /// </summary>
        public double ToMm100(int dots)
        {
            // Convert to Mm100 units
            return ToDpi96Units(dots) * kMmPerInch * 100.0;
        }

        public void SetDefaults()
        {
            qualityResolution = KMPrintQualityResolutionSchema.EPrintQualityResolutionOption.DPI_600;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The result is in inches. The name does not reflect that.
        /// </summary>
        private double ToDpi96Units(int dots)
        {
            return (double)dots / (double)ResolutionInDpi();
        }

        /// <summary>
        /// The enum value indexes PRINT_RESOLUTION_OPTIONS, so qualityResolution must lie within
        /// that array.
        /// </summary>
        private int ResolutionInDpi()
        {
            return KMPrintQualityResolutionSchema.PRINT_RESOLUTION_OPTIONS[(int)this.qualityResolution];
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Retrieve a KMPrintQualityResolutionData object from a print ticket.
        /// </summary>
        /// <param name="printTicket">A print ticket.</param>
        /// <returns>True for successful retrieve, false for failure.</returns>
        public bool RetrieveFrom(XmlDocument printTicket)
        {
            KMPrintQualityResolutionData data = new KMPrintQualityResolutionData();
            KMPrintQualityResolutionPthndlr handler = new KMPrintQualityResolutionPthndlr(printTicket);

            handler.GetData(data);
            this.qualityResolution = data.qualityResolution;
            return true;
        }


        /// <summary>
        /// Retrieve a KMPrintQualityResolutionData object from a print ticket.
        /// </summary>
        /// <param name="printTicket">A print ticket.</param>
        /// <returns>True for successful retrieve, false for failure.</returns>
        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            KMPrintQualityResolutionData data = new KMPrintQualityResolutionData();
            KMPrintQualityResolutionPthndlr handler = new  KMPrintQualityResolutionPthndlr(printTicket);

            handler.GetData(data);
            this.qualityResolution = data.qualityResolution;
            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// Apply all of the print settings on the object to a print ticket.
        /// Existing data elements on the print ticket are removed and recreated.
        /// </summary>
        /// <param name="printTicket">A print ticket.</param>
        /// <returns>True for successful apply, false for failure.</returns>
        public bool ApplyTo(XmlDocument printTicket)
        {
            // Remove existing portion of PrintTicket, we are going to recreate.
            this.RemoveFrom(printTicket);
            KMPrintQualityResolutionPthndlr handler = new KMPrintQualityResolutionPthndlr(printTicket);
            handler.SetData(this);
            return true;
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Remove existing portion of PrintTicket, we are going to recreate.
            this.RemoveFrom(printTicket);
            KMPrintQualityResolutionPthndlr handler = new  KMPrintQualityResolutionPthndlr(printTicket);
            handler.SetData(this);
            result = EPrintTicketResult.Success;
            return true;
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            KMPrintQualityResolutionPthndlr handler = new  KMPrintQualityResolutionPthndlr(printTicket);
            handler.DeleteData();
            return true;
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            KMPrintQualityResolutionPthndlr handler = new  KMPrintQualityResolutionPthndlr(printTicket);
            handler.DeleteData();
            result = EPrintTicketResult.Success;
            return true;
        }
        #endregion
    }
}
