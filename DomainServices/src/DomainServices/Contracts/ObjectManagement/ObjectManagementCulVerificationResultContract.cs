/*
 * A result pair that the constructor sets. It says whether the license ObjectManagementCul value
 * is entirely used and gives that value, which is null when absent.
 */
namespace DomainServices.Contracts.ObjectManagement;

public class ObjectManagementCulVerificationResultContract
{
    public bool IsLicenseObjectManagementCulEntirelyUsed { get; set; }
    public int? LicenseObjectManagementCul { get; set; }

    public ObjectManagementCulVerificationResultContract(bool isLicenseObjectManagementCulEntirelyUsed, int? licenseObjectManagementCul)
    {
        IsLicenseObjectManagementCulEntirelyUsed = isLicenseObjectManagementCulEntirelyUsed;
        LicenseObjectManagementCul = licenseObjectManagementCul;
    }
}
