namespace WELTAREL.PrinterLib.Customize
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public struct ZFoldTypeDef {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ZFoldDefinition")]
        public FoldDefinition[] ZFoldDefinition
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FoldLimitations")]
        public FoldLimitation[] FoldLimitations
        {
            get;
            set;
        }
    }
}
