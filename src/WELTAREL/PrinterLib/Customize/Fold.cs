namespace WELTAREL.PrinterLib.Customize
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public struct Fold {
        
        /// <remarks/>
        public HalfFold HalfFold {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HalfFoldSpecified
        {
            get;
            set;
        }
        
        /// <remarks/>
        public ThreeFold ThreeFold {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ThreeFoldSpecified
        {
            get;
            set;
        }
        
        /// <remarks/>
        public ZFold ZFold {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZFoldSpecified
        {
            get;
            set;
        }
    }
}
