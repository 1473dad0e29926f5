using System.Linq.Expressions;
using Common.Extensions;
using DomainModel.Entitites;
using DomainServices.Dto.Security.ActiveDirectory;
using DomainServices.Interfaces.Security.ActiveDirectory;
using DomainServices.Repositories;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Security.ActiveDirectory;

internal class ActiveDirectoryLoginParser : IActiveDirectoryLoginParser
{
    /// <summary>
    /// A verbatim single backslash, used both to split logins and to join them.
    /// </summary>
    private const string ActiveDirectoryDomainSeparator = @"\";

    private readonly ISiteEntitiesRepository<Site> siteRepository;
    private readonly ISiteSettingsProvider siteSettingsProvider;

    public ActiveDirectoryLoginParser(
        ISiteEntitiesRepository<Site> siteRepository,
        ISiteSettingsProvider siteSettingsProvider)
    {
        this.siteRepository = siteRepository;
        this.siteSettingsProvider = siteSettingsProvider;
    }

    /// <summary>
    /// Returns null when no site has the given code, which makes the later domain comparison fail.
    /// </summary>
    private async Task<string> GetActiveDirectoryDomainName(string siteCode)
    {
        // Projecting to a nullable Guid makes a missing site come back as null rather than an
        // empty Guid.
        var siteId = await siteRepository.GetMany(x => x.Code == siteCode)
            .Select(x => (Guid?)x.Id)
            .FirstOrDefaultAsync();
        if (siteId != null)
        {
            var siteSettingValue = await siteSettingsProvider.GetValueAsync(siteId.Value,
                x => x.ActiveDirectorySettings);

            return siteSettingValue.DomainName;
        }

        return null;
    }

    public ActiveDirectoryUserCredentialsInfoDto ParseUserCredentials(string fullDomainUserName)
    {
        if (fullDomainUserName.IsNullOrEmpty())
        {
            return new ActiveDirectoryUserCredentialsInfoDto();
        }

        // For example, CORP\jsmith splits into CORP and jsmith, while a\b\c gives three parts and
        // falls through to the empty result.
        string[] parsedLoginParts = fullDomainUserName.Split(ActiveDirectoryDomainSeparator);
        // A login with an empty side, such as \jsmith, still has two parts; the empty domain is
        // rejected later by CheckAreEqualAndNotEmpty.
        if (parsedLoginParts.Length == 2)
        {
            var result = new ActiveDirectoryUserCredentialsInfoDto
            {
                DomainName = parsedLoginParts.First(),
                UserName = parsedLoginParts.Last()
            };

            return result;
        }

        return new ActiveDirectoryUserCredentialsInfoDto();
    }

    /// <summary>
    /// Inverse of ParseUserCredentials with no checks, so a user login that already contains a
    /// backslash produces a string that parsing rejects.
    /// </summary>
    public string PrepareFullActiveDirectoryLogin(string domainName, string userLogin)
    {
        return domainName + ActiveDirectoryDomainSeparator + userLogin;
    }

    public async Task<bool> CheckIfParsedLoginIsValid(string loginToParse, string userLogin,
        string siteCode)
    {
        var parsingResult = ParseUserCredentials(loginToParse);
        // The parse result is never null; a login with the wrong number of separators yields
        // an empty result that fails this check.
        if (!parsingResult.IsValid())
        {
            return false;
        }

        // The site lookup runs only after a well-formed login, which avoids database calls for
        // malformed input.
        string activeDomainName = await GetActiveDirectoryDomainName(siteCode);
        return CheckAreEqualAndNotEmpty(parsingResult.DomainName, activeDomainName) &&
               CheckAreEqualAndNotEmpty(parsingResult.UserName, userLogin);
    }

    /// <summary>
    /// Two null or empty values count as unequal, so a missing configured domain can never match an
    /// empty parsed domain.
    /// </summary>
    public bool CheckAreEqualAndNotEmpty(string value, string valueToCompare)
    {
        if (value.IsNullOrEmpty() || valueToCompare.IsNullOrEmpty())
        {
            return false;
        }

        return value.Equals(valueToCompare, StringComparison.InvariantCultureIgnoreCase);
    }
}
