/*
 * A plain data holder for one named, preset database connection: server, port, main and archive
 * database names, credentials or integrated security, licence and activation XML, and a sysadmin
 * connection string.
 */
namespace Common
{
    public class PredefinedConnectionSetting
    {
        public string Name { get; set; }
        public string DatabaseNameForDocumentArchive { get; set; }
        public string DatabaseName { get; set; }
        public string Port { get; set; }
        public string DataSource { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public bool IntegratedSecurity { get; set; }
        public bool BrineRioAuthentication { get; set; }
        public string LicenseXml { get; set; }
        public string ActivationXml { get; set; }
        public string SysAdminConnectionString { get; set; }
    }
}
