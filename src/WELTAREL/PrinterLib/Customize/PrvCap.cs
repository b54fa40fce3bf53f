namespace WELTAREL.PrinterLib.Customize {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class PrvCap {
        
        private PrvCapFunctions functionsField;
        
        private PrvCapSettings settingsField;
        
        private string versionField;
        
        public PrvCapFunctions Functions {
            get {
                return this.functionsField;
            }
            set {
                this.functionsField = value;
            }
        }
        
        public PrvCapSettings Settings {
            get {
                return this.settingsField;
            }
            set {
                this.settingsField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PrvCapFunctions {
        
        private PrvCapFunctionsDeviceRotateType deviceRotateTypeField;
        
        public PrvCapFunctionsDeviceRotateType DeviceRotateType {
            get {
                return this.deviceRotateTypeField;
            }
            set {
                this.deviceRotateTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PrvCapFunctionsDeviceRotateType {
        
        private deviceRotateType nameField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public deviceRotateType name {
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
    public class PrvCapSettings {
        
        private PrvCapSettingsPrinterModel printerModelField;
        
        private PrvCapSettingsRasterizer rasterizerField;
        
        private PrvCapSettingsVersion versionField;
        
        private PrvCapSettingsDocuments documentsField;
        
        private PrvCapSettingsRegistryPath registryPathField;
        
        public PrvCapSettingsPrinterModel PrinterModel {
            get {
                return this.printerModelField;
            }
            set {
                this.printerModelField = value;
            }
        }
        
        public PrvCapSettingsRasterizer Rasterizer {
            get {
                return this.rasterizerField;
            }
            set {
                this.rasterizerField = value;
            }
        }
        
        public PrvCapSettingsVersion Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public PrvCapSettingsDocuments Documents {
            get {
                return this.documentsField;
            }
            set {
                this.documentsField = value;
            }
        }
        
        public PrvCapSettingsRegistryPath RegistryPath {
            get {
                return this.registryPathField;
            }
            set {
                this.registryPathField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PrvCapSettingsPrinterModel {
        
        private printerModelType nameField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public printerModelType name {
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
    public class PrvCapSettingsRasterizer {
        
        private rasterizerType nameField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public rasterizerType name {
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
    public class PrvCapSettingsVersion {
        
        private toggleType showDialogField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public toggleType ShowDialog {
            get {
                return this.showDialogField;
            }
            set {
                this.showDialogField = value;
            }
        }
    }
}
