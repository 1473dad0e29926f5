/*
 * Writes a security.txt-style contact file into a directory below the application path. Expires is
 * set one year after the build date, and the canonical URL is the app URL joined with the
 * directory and file name. The file is rewritten only when its text differs from what would be
 * generated.
 */
using static Common.Consts;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace MiviZo.Configurator.Helpers
{
    public static class SecurityHelper
    {
        public static async Task CreateSecurityFile(string appPath, DateTime buildDate, string urlApp)
        {
            // The directory is created on demand, including missing parent directories.
            string dirPathSecurity = Path.Combine(appPath, Security.SecurityDirectoryPath);
            if (!Directory.Exists(dirPathSecurity))
            {
                Directory.CreateDirectory(dirPathSecurity);
            }

            string securityFileName = Path.Combine(dirPathSecurity, Security.SecurityFileName);

            StringBuilder sbSecurityText = new StringBuilder();
            // Joins the parts with plain slashes, taking urlApp exactly as passed.
            sbSecurityText.AppendLine("Canonical: " + urlApp + "/" + Security.SecurityDirectoryPath + "/" + Security.SecurityFileName);
            sbSecurityText.AppendLine("Contact: mailto:operations@vendor.example");
            sbSecurityText.AppendLine("Contact: tel:+00-00-0000000-0");
            sbSecurityText.AppendLine("Contact: https://www.vendor.example/security-contact.html");
            // The build date is formatted in sortable "s" form, which has no zone, with a literal
            // lowercase "z" appended. The value is not converted to UTC.
            sbSecurityText.AppendLine($"Expires: {buildDate.AddYears(1).ToString("s")}z");
            sbSecurityText.AppendLine("Preferred-Languages: de, en");

            // Compared as exact text, line endings included. An identical file is left alone,
            // keeping its timestamp.
            if (File.Exists(securityFileName))
            {
                string securityTextOld = File.ReadAllText(securityFileName);
                if (securityTextOld == sbSecurityText.ToString())
                {
                    //Wenn die Datei schon exisiert und der Inhalt der selbe ist wie in der aktuellen Version ist nichts mehr zu tun!
                    return;
                }

                // The old file is deleted before the new one is written.
                File.Delete(securityFileName);
            }

            //Neue Datei erstellen
            await File.WriteAllTextAsync(securityFileName, sbSecurityText.ToString(), Encoding.UTF8);
        }
    }
}
