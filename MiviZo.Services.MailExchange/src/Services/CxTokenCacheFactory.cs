using MiviZo.Services.Mail.Exchange.Models;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Identity.Client;

namespace MiviZo.Services.Mail.Exchange.Services;

/// <summary>
/// Keeps the MSAL token cache of each mailbox user in the database (one EwsTokenCacheEntity per
/// user), so delegated tokens survive restarts and can be redeemed silently later.
/// </summary>
public class CxTokenCacheFactory
{
    private readonly IRepository<EwsTokenCacheEntity> _tokenCacheRepository;

    public CxTokenCacheFactory(IRepository<EwsTokenCacheEntity> tokenCacheRepository)
    {
        _tokenCacheRepository = tokenCacheRepository;
    }

    /// <summary>
    /// Binds the token cache to the stored entry of the user: it is loaded before each access and
    /// written back after an access that changed it. Without a user there is no key to store
    /// under, and the cache stays in memory.
    /// </summary>
    public void Create(ITokenCache tokenCache, string? userId)
    {
        if (string.IsNullOrEmpty(userId))
        {
            return;
        }

        tokenCache.SetBeforeAccessAsync(async args =>
        {
            var entry = await _tokenCacheRepository.GetFirstOrDefaultAsync(x => x.UserId == userId);
            args.TokenCache.DeserializeMsalV3(entry?.CacheData, shouldClearExistingCache: true);
        });

        tokenCache.SetAfterAccessAsync(async args =>
        {
            if (!args.HasStateChanged)
            {
                return;
            }

            var cacheData = args.TokenCache.SerializeMsalV3();
            var accountId = args.Account?.HomeAccountId?.Identifier;
            var entry = await _tokenCacheRepository.GetFirstOrDefaultAsync(x => x.UserId == userId);

            if (entry == null)
            {
                await _tokenCacheRepository.AddAsync(new EwsTokenCacheEntity
                {
                    UserId = userId,
                    AccountId = accountId,
                    CacheData = cacheData
                });
                return;
            }

            entry.CacheData = cacheData;
            // The account id is kept when an access carries no account (app-only tokens).
            entry.AccountId = accountId ?? entry.AccountId;
            await _tokenCacheRepository.UpdateAsync(entry);
        });
    }

    /// <summary>
    /// Home account id stored for the user, or null when none has been stored.
    /// </summary>
    public async Task<string?> GetAccountId(string? userId)
    {
        if (string.IsNullOrEmpty(userId))
        {
            return null;
        }

        var entry = await _tokenCacheRepository.GetFirstOrDefaultAsync(x => x.UserId == userId);
        return entry?.AccountId;
    }
}
