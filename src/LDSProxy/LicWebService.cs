using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SelroVik.LicenseActivator.LDSProxy
{
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name = "LicServiceSoap", Namespace = "http://x-formation.com/licservice")]
    public partial class LicService : SoapHttpClientProtocol
    {
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://x-formation.com/licservice/GetLicense", RequestNamespace = "http://x-formation.com/licservice", ResponseNamespace = "http://x-formation.com/licservice", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetLicense(string orderId, Hostid[] hostids)
        {
            object[] results = this.Invoke("GetLicense", new object[] {
                        orderId,
                        hostids});
            return ((string)(results[0]));
        }
    }

    /// <remarks/>
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://x-formation.com/licservice")]
    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    public partial class Hostid
    {
        private string typeField;

        private string valueField;

        /// <remarks/>
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        /// <remarks/>
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
