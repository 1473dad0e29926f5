/*
 * Builds JWT settings from the JwtConfiguration configuration section. Lifetimes and clock skew
 * are read as minute counts, the signing key comes from a string, and the validation parameters
 * combine the key, the skew and four boolean switches. Configuration is read again on every call,
 * and nothing is cached between calls.
 */
using DomainServices.Interfaces.Security;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Text;

namespace DomainServices.Services.Security
{
    public class JwtConfigurationProvider : IJwtConfigurationProvider
    {
        public const string HeaderName = "Authorization";

        private readonly IConfiguration configuration;

        public JwtConfigurationProvider(IConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public TimeSpan GetClockSkew()
        {
            // GetValue<int> yields 0 for a missing key, which gives a zero TimeSpan. A setting of
            // 5 gives 00:05:00.
            return TimeSpan.FromMinutes(configuration.GetValue<int>("JwtConfiguration:ClockSkewInMinutes"));
        }

        public TimeSpan GetRefreshTokenLifetime()
        {
            return TimeSpan.FromMinutes(configuration.GetValue<int>("JwtConfiguration:RefreshTokenLifetimeInMinutes"));
        }

        public TimeSpan GetTokenLifetime()
        {
            return TimeSpan.FromMinutes(configuration.GetValue<int>("JwtConfiguration:TokenLifetimeInMinutes"));
        }

        public SymmetricSecurityKey GetSigningKey()
        {
            var tokenKeyString = configuration.GetValue<string>("JwtConfiguration:SecretKey");
            // ASCII encoding maps each character to one byte, so the key has as many bytes as the
            // string has characters. A missing SecretKey leaves tokenKeyString null, and GetBytes
            // throws.
            return new SymmetricSecurityKey(Encoding.ASCII.GetBytes(tokenKeyString));
        }

        public TokenValidationParameters GetTokenValidationParameters()
        {
            var securityKey = GetSigningKey();

            // Missing boolean keys read as false, which turns that validation off.
            return new TokenValidationParameters
            {
                ValidateIssuerSigningKey = configuration.GetValue<bool>("JwtConfiguration:ValidateIssuerSigningKey"),
                IssuerSigningKey = securityKey,
                ValidateIssuer = configuration.GetValue<bool>("JwtConfiguration:ValidateIssuer"),
                ValidateAudience = configuration.GetValue<bool>("JwtConfiguration:ValidateAudience"),
                ValidateLifetime = configuration.GetValue<bool>("JwtConfiguration:ValidateLifetime"),
                ClockSkew = GetClockSkew(),
            };
        }
    }
}
