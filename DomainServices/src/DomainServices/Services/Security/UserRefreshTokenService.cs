/*
 * Stores, checks and expires one refresh token row per user in the security database.
 * CreateForUser inserts a row or overwrites the user's existing one, and IsValid accepts a token
 * only while its expiry is later than the current UTC time. Invalidate therefore expires a token
 * by setting its expiry to now, after which IsValid returns false for it. CreateForUser, IsValid,
 * Invalidate and GetRefreshTokenForUser each open and dispose their own SecurityEntitiesContext;
 * DeleteExpiredTokens uses the context from dataContextProvider and raw SQL from
 * databaseOperationsSqlProvider.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Database;
using Common.Logging;
using DomainModel;
using DomainModel.Common;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext;
using DomainServices.Interfaces.Security;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Security;

public class UserRefreshTokenService : IUserRefreshTokenService
{
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IDbContextConfigurationService configuration;
    private readonly IDatabaseOperationsSqlProvider databaseOperationsSqlProvider;
    private readonly ILogger logger;

    public UserRefreshTokenService(IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IDbContextConfigurationService configuration,
        IDatabaseOperationsSqlProvider databaseOperationsSqlProvider,
        ILogger logger)
    {
        this.dataContextProvider = dataContextProvider;
        this.configuration = configuration;
        this.databaseOperationsSqlProvider = databaseOperationsSqlProvider;
        this.logger = logger;
    }

    public void CreateForUser(
        Guid userId,
        string refreshToken,
        DateTime expirationDate)
    {
        using var db = new SecurityEntitiesContext(configuration, logger);
        // Single throws when no user has this id, so no token row is written for an unknown user.
        var user = db.User.Single(u => u.Id == userId);
        // If several rows exist for the user, only the first one returned is overwritten and the
        // others stay as they are.
        var currentRefreshToken = db.UserRefreshToken.FirstOrDefault(r => r.UserId == userId);

        if (currentRefreshToken is null)
        {
            db.UserRefreshToken.Add(new UserRefreshToken
            {
                UserId = user.Id,
                SiteId = user.SiteId,
                Token = refreshToken,
                ExpirationDate = expirationDate
            });
        }
        else
        {
            currentRefreshToken.Token = refreshToken;
            currentRefreshToken.ExpirationDate = expirationDate;
            // DateModified is set only on this update path; a newly added row gets no value here.
            currentRefreshToken.DateModified = DateTime.UtcNow;
            db.UserRefreshToken.Update(currentRefreshToken);
        }

        db.SaveChanges();
    }

    public bool IsValid(Guid userId, string refreshToken)
    {
        using var db = new SecurityEntitiesContext(configuration, logger);

        var isValid = db.UserRefreshToken
            .Any(t => t.Token == refreshToken &&
                      t.UserId == userId &&
                      t.ExpirationDate > DateTime.UtcNow);

        return isValid;
    }

    public void Invalidate(Guid userId, string refreshToken)
    {
        using var db = new SecurityEntitiesContext(configuration, logger);

        // Single throws when no row, or more than one row, matches this token and user pair.
        var refreshTokenEntity = db.UserRefreshToken.Single(t => t.Token == refreshToken && t.UserId == userId);

        // A token that has already expired is left unchanged, and nothing is saved.
        if (refreshTokenEntity.ExpirationDate > DateTime.UtcNow)
        {
            refreshTokenEntity.ExpirationDate = DateTime.UtcNow;
            db.Update(refreshTokenEntity);
            db.SaveChanges();
        }
    }

    public string GetRefreshTokenForUser(Guid userId)
    {
        using var db = new SecurityEntitiesContext(configuration, logger);

        var refreshToken = db.UserRefreshToken
            .AsQueryable()
            .Where(t => t.UserId == userId)
            .OrderByDescending(t => t.ExpirationDate)
            .Select(t => t.Token)
            .FirstOrDefault();

        return refreshToken;
    }    
        
    public async Task<int> DeleteExpiredTokens()
    {
        // The cutoff is taken once so that the generated SQL compares against a single fixed
        // instant.
        var date = DateTime.UtcNow;
        var db = dataContextProvider.Get();
        var sql = databaseOperationsSqlProvider.GetDeleteExpiredUserRefreshTokensSql(date);

        // Returns the number of rows affected as reported by ExecuteSqlRawAsync.
        return await db.Database.ExecuteSqlRawAsync(sql);
    }
}
