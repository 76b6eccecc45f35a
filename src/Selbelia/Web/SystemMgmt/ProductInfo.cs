namespace IXVEVO.Selbelia.Web.SystemMgmt
{
    /// <summary>
    /// Model for ProductInfo.name, ProductInfo.version and ProductInfo.copyright fields.
    /// </summary>
    public class ProductInfo
    {
        /// <summary>
        /// name
        /// </summary>
        public string name;
        /// <summary>
        /// version
        /// </summary>
        public string version;
        /// <summary>
        /// copyright
        /// </summary>
        public string copyright;
    }
}
