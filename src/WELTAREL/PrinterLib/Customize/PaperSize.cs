namespace WELTAREL.PrinterLib.Customize
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public struct PaperSize {

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("id")]
        public string Id
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("value")]
        public string Value
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("marginDotsLeft")]
        public ulong MarginDotsLeft
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("marginDotsTop")]
        public ulong MarginDotsTop
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("marginDotsRight")]
        public ulong MarginDotsRight
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("marginDotsBottom")]
        public ulong MarginDotsBottom
        {
            get;
            set;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        public string Namespace
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        public string PaperSizeName
        {
            get;
            set;
        }
    }
}
