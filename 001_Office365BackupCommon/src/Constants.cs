namespace Office365Backup.Common
{
    /// <summary>
    /// Data contract namespaces of the types that cross the wire or are stored.
    /// </summary>
    public static class Constants
    {
        public const string ServiceNamespace = "http://www.calnelia.com";

        public const string ConstNamespace = "http://www.calnelia.com";

        public static class Name
        {
            public const string DataContractNamespace = "http://www.calnelia.com";
        }
    }
}
