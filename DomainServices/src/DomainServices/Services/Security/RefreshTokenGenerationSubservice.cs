/*
 * Makes refresh tokens from 32 cryptographically random bytes, Base64-encoded into a 44-character
 * string, using a generator created and disposed on each call.
 */
using DomainServices.Interfaces.Security;
using System;
using System.Security.Cryptography;

namespace DomainServices.Services.Security
{
    public class RefreshTokenGenerationSubservice : IRefreshTokenGenerationSubservice
    {
        public string Generate()
        {
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                byte[] randomNumber = new byte[32];
                rng.GetBytes(randomNumber);
                return Convert.ToBase64String(randomNumber);
            }
        }
    }
}
