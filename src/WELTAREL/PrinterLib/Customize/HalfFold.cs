namespace WELTAREL.PrinterLib.Customize
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public struct HalfFold {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("HalfFoldDefinition")]
        public FoldDefinition[] HalfFoldDefinition {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FoldLimitations")]
        public FoldLimitation[] FoldLimitations {
            get;
            set;
        }
    }
}
