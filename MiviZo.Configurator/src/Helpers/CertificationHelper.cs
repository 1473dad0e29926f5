/*
 * Builds text/value lists of certificate store locations and names, with labels from the resource
 * file, and reads the certificates of one chosen store.
 */
using MiviZo.Configurator.Dto;
using MiviZo.Configurator.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace MiviZo.Configurator.Helpers
{
    public static class CertificationHelper
    {
        /// <summary>
        /// Only these two store names are offered.
        /// </summary>
        private static string[] storesList = ["My", "WebHosting"];
        public static List<TextValueDto<StoreLocation>> GetCertificateLocations()
        {
            // Labels come from resource keys such as "StoreLocation_CurrentUser". If a key is
            // missing, ResourceManager gives null, so Text is null.
            return Enum.GetValues<StoreLocation>()
                   .Select(a => new TextValueDto<StoreLocation>(Resources.ResourceManager.GetString($"StoreLocation_{a}"), a))
                   .ToList();
        }

        public static List<TextValueDto<string>> GetCertificateStores()
        {
            // Labels come from "StoreName_My" and "StoreName_WebHosting".
            return storesList.Select(a => new TextValueDto<string>(Resources.ResourceManager.GetString("StoreName_" + a), a))
                             .ToList();
        }
        
        /// <summary>
        /// Opens the store read-only and closes it in finally, even if Open throws. A failed Open
        /// still throws to the caller after the close.
        /// </summary>
        public static X509Certificate2Collection GetCertficatesFromStore(string storeName, StoreLocation storeLocation)
        {
            X509Store store = new X509Store(storeName, storeLocation);         
            X509Certificate2Collection certFromStore = new X509Certificate2Collection();

            try
            {
                store.Open(OpenFlags.ReadOnly);
                certFromStore = store.Certificates;
            }
            finally
            {
                store.Close();
            }

            return certFromStore;
        }
    }
}
