namespace WELTAREL.PrinterLib.Customize
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public struct PrvOption {
        
        private string versionField;
        
        /// <remarks/>
        public PaperDefinitions PaperDefinitions {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FinisherOption")]
        public FinisherOption[] FinisherOptions {
            get;
            set;
        }
        
        /// <remarks/>
        public DefaultSettings DefaultSettings {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PaperFeedDirection", IsNullable=false)]
        public PaperFeedDirection[] PaperFeedDirections {
            get;
            set;
        }
        
        /// <remarks/>
        public TwoSidedPrinting TwoSidedPrinting {
            get;
            set;
        }
        
        /// <remarks/>
        public Sorting Sorting {
            get;
            set;
        }
        
        /// <remarks/>
        public PostInserter PostInserter {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
}
