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
    public class PrvCapSettingsRegistryPath {
        
        private PrvCapSettingsRegistryPathRegKeyWindowPlacement regKeyWindowPlacementField;
        
        private PrvCapSettingsRegistryPathRegKeyWarningSetting regKeyWarningSettingField;
        
        private string nameField;
        
        public PrvCapSettingsRegistryPathRegKeyWindowPlacement RegKeyWindowPlacement {
            get {
                return this.regKeyWindowPlacementField;
            }
            set {
                this.regKeyWindowPlacementField = value;
            }
        }
        
        public PrvCapSettingsRegistryPathRegKeyWarningSetting RegKeyWarningSetting {
            get {
                return this.regKeyWarningSettingField;
            }
            set {
                this.regKeyWarningSettingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PrvCapSettingsRegistryPathRegKeyWindowPlacement {
        
        private string nameField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PrvCapSettingsRegistryPathRegKeyWarningSetting {
        
        private string nameField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
}
