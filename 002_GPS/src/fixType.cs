using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;



#pragma warning disable 1591


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.topografix.com/GPX/1/1")]
public enum fixType {
    
    /// <remarks/>
    none,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("2d")]
    Item2d,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("3d")]
    Item3d,
    
    /// <remarks/>
    dgps,
    
    /// <remarks/>
    pps,
}

#pragma warning restore 1591
