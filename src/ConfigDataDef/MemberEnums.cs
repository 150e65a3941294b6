using System;
using System.Xml.Serialization;

namespace TELVEVIO.CCW.MSP.ConfigDataDef
{
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="ConfigDataDefinition")]
public enum MemberDataType {
    
    /// <remarks/>
    BIT,
    
    /// <remarks/>
    BITFIELD,
    
    /// <remarks/>
    BYTE,
    
    /// <remarks/>
    SINT,
    
    /// <remarks/>
    USINT,
    
    /// <remarks/>
    INT,
    
    /// <remarks/>
    UINT,
    
    /// <remarks/>
    DINT,
    
    /// <remarks/>
    UDINT,
    
    /// <remarks/>
    LINT,
    
    /// <remarks/>
    ULINT,
    
    /// <remarks/>
    WORD,
    
    /// <remarks/>
    DWORD,
    
    /// <remarks/>
    LWORD,
    
    /// <remarks/>
    REAL,
    
    /// <remarks/>
    LREAL,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="ConfigDataDefinition")]
public enum MemberHidden {
    
    /// <remarks/>
    True,
    
    /// <remarks/>
    False,
}
}
