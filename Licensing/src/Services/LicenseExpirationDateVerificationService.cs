/*
 * Decides whether a license is still within its expiration date, using UTC time from
 * IDateTimeProvider. SafeVerify first compares the current time with the last stored login time
 * and stores the current time before doing the expiration check.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Common.Interfaces;
using Licensing.Interfaces;

namespace Licensing.Services;

public class LicenseExpirationDateVerificationService : ILicenseExpirationDateVerificationService
{
    private readonly IDateTimeProvider dateTimeProvider;
    private readonly ILastLoginDateService lastLoginDateService;

    public LicenseExpirationDateVerificationService(
        ILastLoginDateService lastLoginDateService,
        IDateTimeProvider dateTimeProvider)
    {
        this.dateTimeProvider = dateTimeProvider;
        this.lastLoginDateService = lastLoginDateService;
    }

    public bool Verify(DateTime licenseExpirationDate)
    {
        var now = dateTimeProvider.GetUtcNow();

        // A license is still valid at the exact expiration instant; only a later time fails.
        if (now > licenseExpirationDate)
            return false;

        return true;
    }

    public async Task<bool> SafeVerify(DateTime licenseExpirationDate)
    {
        var lastLoginDateStr = await lastLoginDateService.Get();

        var now = dateTimeProvider.GetUtcNow();

        lastLoginDateStr ??= now.ToString("dd.MM.yyyy HH:mm");

        // Times are stored as "dd.MM.yyyy HH:mm", so seconds are dropped; when nothing is stored,
        // the current time is used and this comparison passes.
        var lastLoginDate = DateTime.ParseExact(lastLoginDateStr, "dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);

        // A stored time later than now returns false and leaves the stored value unchanged.
        if (lastLoginDate > now)
            return false;

        await lastLoginDateService.Set(now.ToString("dd.MM.yyyy HH:mm"));

        return Verify(licenseExpirationDate);
    }
}
