/*
 * Contract that asynchronously verifies a license, with or without a key, and returns a
 * LicenseVerificationResultEnum.
 */
using Licensing.Enums;

namespace Licensing.Interfaces;

public interface ILicenseVerificationService
{
    Task<LicenseVerificationResultEnum> Verify(License license);
    Task<LicenseVerificationResultEnum> Verify(License license, string key);
}
