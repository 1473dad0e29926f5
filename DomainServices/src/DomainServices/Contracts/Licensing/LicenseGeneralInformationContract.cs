/*
 * License summary; HasExpirationDate is computed and true only when ExpirationDate holds a value.
 */
using Licensing.Enums;

namespace DomainServices.Contracts.Licensing
{
    public class LicenseGeneralInformationContract
    {
        public OrganizationEnum? Organization { get; set; }

        public DateTime? ExpirationDate { get; set; }

        public bool HasExpirationDate => ExpirationDate != null;
    }
}
