namespace WELTAREL.PrinterLib.Customize
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public struct CenterStaple {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CenterStapleDefinition")]
        public CenterStapleDefinition[] CenterStapleDefinition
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
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong WireLength
        {
            get;
            set;
        }
    }
}
