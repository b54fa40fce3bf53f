namespace WELTAREL.PrinterLib.Customize
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public struct FoldLimitation {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("SheetLimit", IsNullable=false)]
        public SheetLimit[] SheetLimitations
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PaperType", IsNullable=false)]
        public string[] PaperTypeLimitations
        {
            get;
            set;
        }
    }
}
