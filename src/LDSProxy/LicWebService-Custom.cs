using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace SelroVik.LicenseActivator.LDSProxy
{
    /// <remarks/>
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://x-formation.com/licservice")]
    [Flags]
    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    public enum Permission
    {
        /// <remarks/>
        Login = 1,

        /// <remarks/>
        Superuser = 2,

        /// <remarks/>
        UserAdministrator = 4,

        /// <remarks/>
        ReadEntity = 8,

        /// <remarks/>
        ListEntities = 16,

        /// <remarks/>
        CreateEntity = 32,

        /// <remarks/>
        ModifyEntity = 64,

        /// <remarks/>
        DeleteEntity = 128,

        /// <remarks/>
        ReadCustomer = 256,

        /// <remarks/>
        ListCustomers = 512,

        /// <remarks/>
        CreateCustomer = 1024,

        /// <remarks/>
        ModifyCustomer = 2048,

        /// <remarks/>
        DeleteCustomer = 4096,

        /// <remarks/>
        ReadOrder = 8192,

        /// <remarks/>
        ListOrders = 16384,

        /// <remarks/>
        CreateOrder = 32768,

        /// <remarks/>
        ModifyOrder = 65536,

        /// <remarks/>
        DeleteOrder = 131072,

        /// <remarks/>
        ReadProduct = 262144,

        /// <remarks/>
        ListProducts = 524288,

        /// <remarks/>
        CreateProduct = 1048576,

        /// <remarks/>
        ModifyProduct = 2097152,

        /// <remarks/>
        DeleteProduct = 4194304
    }

    /// <remarks/>
    [XmlTypeAttribute(Namespace = "http://x-formation.com/licservice")]
    [SerializableAttribute()]
    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    public enum ActionType
    {
        /// <remarks/>
        Unknown,

        /// <remarks/>
        CreateEntity,

        /// <remarks/>
        ModifyEntity,

        /// <remarks/>
        DeleteEntity,

        /// <remarks/>
        CreateCustomer,

        /// <remarks/>
        ModifyCustomer,

        /// <remarks/>
        DeleteCustomer,

        /// <remarks/>
        CreateOrder,

        /// <remarks/>
        ModifyOrder,

        /// <remarks/>
        DeleteOrder,

        /// <remarks/>
        CreateProduct,

        /// <remarks/>
        ModifyProduct,

        /// <remarks/>
        DeleteProduct,

        /// <remarks/>
        CreateLicense,

        /// <remarks/>
        DeleteLicense,

        /// <remarks/>
        UserGetLicense,

        /// <remarks/>
        UserSetHostid,

        /// <remarks/>
        ModifyLicenseList,
    }
}
