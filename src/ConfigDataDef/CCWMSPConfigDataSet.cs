namespace TELVEVIO.CCW.MSP.ConfigDataDef
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="ConfigDataDefinition")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="ConfigDataDefinition", IsNullable=false)]
    public class CCWMSPConfigDataSet
    {
        
        private object itemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ConfigDataDefinition", typeof(ConfigDataDefinition))]
        [System.Xml.Serialization.XmlElementAttribute("Member", typeof(Member))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }
}
