namespace WELTAREL.PrinterLib.Customize
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public struct PunchDefinition {
        
        /// <remarks/>
        public TwoHolePunch TwoHolePunch
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TwoHolePunchSpecified
        {
            get;
            set;
        }
        
        /// <remarks/>
        public ThreeHolePunch ThreeHolePunch
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ThreeHolePunchSpecified
        {
            get;
            set;
        }
        
        /// <remarks/>
        public FourHolePunch FourHolePunch
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FourHolePunchSpecified
        {
            get;
            set;
        }
        
        /// <remarks/>
        public Formulas Formulas
        {
            get;
            set;
        }
        
        /// <remarks/>
        public PunchLimitations PunchLimitations
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PunchLimitationsSpecified
        {
            get;
            set;
        }
    }
}
