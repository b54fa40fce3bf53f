namespace WELTAREL.PrinterLib.Customize
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Formulas {
        
        private FormulasFormula[] formulaField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Formula")]
        public FormulasFormula[] Formula {
            get {
                return this.formulaField;
            }
            set {
                this.formulaField = value;
            }
        }
    }
}
