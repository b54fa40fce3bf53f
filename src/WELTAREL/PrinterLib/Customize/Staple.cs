namespace WELTAREL.PrinterLib.Customize
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public struct Staple {
        
        /// <remarks/>
        public OneStaple OneStaple
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OneStapleSpecified
        {
            get;
            set;
        }
        
        /// <remarks/>
        public OneStaple OneStapleEx
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OneStapleExSpecified
        {
            get;
            set;
        }
        
        /// <remarks/>
        public TwoStaple TwoStaple
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TwoStapleSpecified
        {
            get;
            set;
        }
        
        /// <remarks/>
        public CenterStaple CenterStaple
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CenterStapleSpecified
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("StapleLimitations")]
        public StapleLimitations[] StapleLimitations
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CenterStapleLimitations")]
        public CenterStapleLimitations[] CenterStapleLimitations
        {
            get;
            set;
        }
    }
}
