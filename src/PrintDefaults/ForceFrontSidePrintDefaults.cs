namespace PrintDefaults
{
    using PrintTicketLib.ElteVikSchema;

    /// <summary>
    /// This class represents the default settings that force a page onto the front side
    /// </summary>
    internal class ForceFrontSidePrintDefaults : ForceFrontSideSettingHandler
    {
        /// <summary>
        /// Initializes a new instance of the ForceFrontSidePrintDefaults class
        /// </summary>
        public ForceFrontSidePrintDefaults() : base(new PageForceFrontSideData())
        {
            // Force-front-side defaults are switched on for every instance.
            this.forceFrontSideData.ffside = true;
        }
    }
}
