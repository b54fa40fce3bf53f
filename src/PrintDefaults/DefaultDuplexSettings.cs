namespace PrintDefaults
{
    using PrintTicketLib.TalbeDex;
    using PrintTicketLib.TalbeDex.Schema;

    /// <summary>
    /// Default duplex setting, set to simplex.
    /// </summary>
    internal class DefaultDuplexSettings : PrintSettingDuplexEvaluator
    {
        /// <summary>
        /// Initializes a new instance of the DefaultDuplexSettings class.
        /// </summary>
        public DefaultDuplexSettings() : base(new KMPageDuplexData())
        {   
            // Overrides whatever duplex the fresh data starts with, so the default is always
            // simplex.
            this.duplexData.Duplex = PageDuplexSchema.EDuplexOption.Simplex;
        }
    }
}
