using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace WELTAREL.PrinterLib.Customize
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PrvCapSettingsDocuments {
        
        private PrvCapSettingsDocumentsDocument documentField;
        
        private ulong maximumDocumentCountField;
        
        private bool maximumDocumentCountFieldSpecified;
        
        public PrvCapSettingsDocumentsDocument Document {
            get {
                return this.documentField;
            }
            set {
                this.documentField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong maximumDocumentCount {
            get {
                return this.maximumDocumentCountField;
            }
            set {
                this.maximumDocumentCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maximumDocumentCountSpecified {
            get {
                return this.maximumDocumentCountFieldSpecified;
            }
            set {
                this.maximumDocumentCountFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PrvCapSettingsDocumentsDocument {
        
        private ulong maximumPageCountField;
        
        private bool maximumPageCountFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong maximumPageCount {
            get {
                return this.maximumPageCountField;
            }
            set {
                this.maximumPageCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maximumPageCountSpecified {
            get {
                return this.maximumPageCountFieldSpecified;
            }
            set {
                this.maximumPageCountFieldSpecified = value;
            }
        }
    }
}
