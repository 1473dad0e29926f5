using System.Security.Cryptography;
using System.Text;
using Common.Interfaces;
using Common.Logging;
using Licensing;
using Licensing.Enums;
using Licensing.Interfaces;
using Licensing.Services;

namespace Backend.Tests.Licensing;

/// <summary>
/// The licence checks run against the shipped placeholder certificate, whose private key does not
/// exist: every licence and activation must be refused.
/// </summary>
public class LicenceVerificationTests
{
    private sealed class FixedClock(DateTime utcNow) : IDateTimeProvider
    {
        public DateTime GetUtcNow() => utcNow;
    }

    private sealed class InMemoryLastLoginDate : ILastLoginDateService
    {
        public string Value { get; private set; }
        public Task<string> Get() => Task.FromResult(Value);
        public Task Set(string value) { Value = value; return Task.CompletedTask; }
    }

    private sealed class FixedValues(string databaseName, params string[] macAddresses)
        : ICurrentDatabaseNameProviderService, IMacAddressProviderService, IActivationMutexStateProvider
    {
        string ICurrentDatabaseNameProviderService.Get() => databaseName;
        string[] IMacAddressProviderService.Get() => macAddresses;
        public void SetIsValid(bool? value) { }
        public bool? IsValid() => null;
    }

    private static readonly DateTime Now = new(2026, 6, 1, 12, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Signs the information with a key made for this test only, so the signature is well formed
    /// but not made with the key of the shipped certificate.
    /// </summary>
    private static string SignWithOtherKey(string information)
    {
        using var rsa = RSA.Create(2048);
        return Convert.ToBase64String(rsa.SignData(Encoding.UTF8.GetBytes(information), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
    }

    private static License NewLicence(DateTime? expirationDate = null) => new()
    {
        Type = LicenseTypeEnum.Standard,
        Id = 1,
        ScenarioLevel = ScenarioLevelEnum.Platinum,
        GeomapsLevel = GeomapsLevelEnum.Platinum,
        Organization = OrganizationEnum.FIRE,
        Version = Consts.CurrentLicenseVersion,
        Hash = "licence-hash",
        ExpirationDate = expirationDate,
        Information = "licence information",
        Signature = SignWithOtherKey("licence information"),
    };

    private static LicenseVerificationService NewLicenceVerification(ILastLoginDateService lastLoginDate = null)
    {
        var logger = new NLogLogger();
        var certificateProvider = new EmbeddedCertificateProviderService();
        return new LicenseVerificationService(
            certificateProvider,
            new SignableObjectVerificationService(certificateProvider, new SignableObjectAsByteArrayProviderService()),
            logger,
            new LicenseKeyVerificationService(logger),
            new LicenseExpirationDateVerificationService(lastLoginDate ?? new InMemoryLastLoginDate(), new FixedClock(Now)));
    }

    private static ActivationVerificationService NewActivationVerification(FixedValues machine)
    {
        var certificateProvider = new EmbeddedCertificateProviderService();
        return new ActivationVerificationService(
            machine,
            certificateProvider,
            new SignableObjectVerificationService(certificateProvider, new SignableObjectAsByteArrayProviderService()),
            new MacAddressVerificationService(),
            machine,
            machine,
            new NLogLogger());
    }

    [Fact]
    public void Placeholder_certificate_is_embedded_and_loads()
    {
        using var certificate = new EmbeddedCertificateProviderService().Get();

        Assert.False(certificate.HasPrivateKey);
    }

    [Fact]
    public async Task Licence_signed_by_any_other_key_is_refused()
    {
        var result = await NewLicenceVerification().Verify(NewLicence());

        Assert.Equal(LicenseVerificationResultEnum.IncorrectLicenseFileSignature, result);
    }

    [Fact]
    public async Task Expired_licence_is_refused_before_its_signature_is_looked_at()
    {
        var result = await NewLicenceVerification().Verify(NewLicence(Now.AddDays(-1)));

        Assert.Equal(LicenseVerificationResultEnum.LicenseExpired, result);
    }

    [Fact]
    public async Task Licence_is_refused_when_the_clock_is_behind_the_last_login()
    {
        var lastLoginDate = new InMemoryLastLoginDate();
        await lastLoginDate.Set(Now.AddDays(1).ToString("dd.MM.yyyy HH:mm"));

        var result = await NewLicenceVerification(lastLoginDate).Verify(NewLicence(Now.AddYears(1)));

        Assert.Equal(LicenseVerificationResultEnum.LicenseExpired, result);
    }

    [Fact]
    public void Activation_for_another_mac_address_is_refused()
    {
        var licence = NewLicence();
        var activation = new Activation
        {
            DatabaseName = "MiviZo",
            MacAddresses = ["00-11-22-33-44-55"],
            LicenseHash = licence.Hash,
            Information = "activation information",
            Signature = SignWithOtherKey("activation information"),
        };

        var result = NewActivationVerification(new FixedValues(" mivizo ", "66-77-88-99-AA-BB")).Verify(activation, licence);

        Assert.Equal(ActivationVerificationResultEnum.MacAdressNotMatch, result);
    }

    [Fact]
    public void Activation_on_its_own_mac_address_is_refused_when_signed_by_another_key()
    {
        var licence = NewLicence();
        var activation = new Activation
        {
            DatabaseName = "MiviZo",
            MacAddresses = ["00-11-22-33-44-55"],
            LicenseHash = licence.Hash,
            Information = "activation information",
            Signature = SignWithOtherKey("activation information"),
        };

        var result = NewActivationVerification(new FixedValues("MiviZo", "00-11-22-33-44-55")).Verify(activation, licence);

        Assert.Equal(ActivationVerificationResultEnum.IncorrectActivationFileSignature, result);
    }
}
