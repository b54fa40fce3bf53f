namespace WELTAREL.PrinterLib.Customize {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    public enum UnitType {
        
        OutputUnit,
        
        SaddleKit,
        
        PunchKit,
        
        ZFoldUnit,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    public enum toggleType {
        
        OFF,
        
        ON,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    public enum FeedDirection {
        
        SEF,
        
        LEF,
        
        Auto,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    public enum SupportedFeedDirection {
        
        SEF,
        
        LEF,
        
        Both,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    public enum rasterizerType {
        
        EmperorRasterizer,
        
        OSRasterizer,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    public enum printerModelType {
        
        MFPColor,
        
        MFPMono,
        
        POD,
        
        Printer,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    public enum deviceRotateType {
        
        Type1,
        
        Type2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    public enum StapleSide {
        
        NearSide,
        
        FarSide,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    public enum StapleOrientation {
        
        Parallel,
        
        Diagonal,
    }
}
