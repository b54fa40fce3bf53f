namespace WELTAREL.PrinterLib.Customize
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public struct OneStaple {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OneStapleDefinition")]
        public OneStapleDefinition[] OneStapleDefinition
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
