/*
 * Contract for checking a license against a key and deciding whether that check applies.
 */
namespace Licensing.Interfaces;

public interface ILicenseKeyVerificationService
{
    bool Verify(License license, string key);
    bool IsVerificationNeeded(License license);
}
