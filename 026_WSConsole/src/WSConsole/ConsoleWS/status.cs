namespace WSConsole.ConsoleWS {
    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.1433")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/2007/10/console")]
    public enum status {
        
        /// <remarks/>
        OUTBOX,
        
        /// <remarks/>
        TIMEOUT,
        
        /// <remarks/>
        ERROR,
        
        /// <remarks/>
        SENT,
    }
}

#pragma warning restore 1591
