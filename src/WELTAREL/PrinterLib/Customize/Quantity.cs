namespace WELTAREL.PrinterLib.Customize
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public struct Quantity {
        
        private string nameField;
        
        private ulong toleranceField;
        
        private bool toleranceSpecifiedField;
        
        private string valueField;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="source">引き写し情報</param>
        public Quantity(Quantity source)
        {
            this.nameField = source.Name;
            this.toleranceField = source.Tolerance;
            this.toleranceSpecifiedField = source.ToleranceSpecified;
            this.valueField = source.Value;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("name")]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public ulong Tolerance {
            get {
                return this.toleranceField;
            }
            set {
                this.toleranceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToleranceSpecified {
            get {
                return this.toleranceSpecifiedField;
            }
            set {
                this.toleranceSpecifiedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
