using System.Collections.Generic;

namespace MiviZo.OfflineMapsServer.Contracts.Requests
{
    public class OfflineMapsServerFileIdentifierContract
    {
        public string SiteCode { get; set; }
        public string FileNameWithExtension { get; set; }

        /// <summary>
        ///     Get attributes and parameters needed for validations
        /// </summary>
        /// <returns>List of attributes for validations</returns>
        public IDictionary<string, object> GetParametersForValidation()
        {
            // A null file name is sent as empty text while a null site code stays null, so
            // validators see the two differently.
            return new Dictionary<string, object>
            {
                { nameof(SiteCode), SiteCode },
                { nameof(FileNameWithExtension), FileNameWithExtension ?? string.Empty }
            };
        }
    }
}
