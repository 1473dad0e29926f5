/*
 * Hashes and verifies passwords with PBKDF2 (Rfc2898DeriveBytes, SHA-1, 1000 iterations), storing
 * a 32-byte hash and 16-byte salt as Base64 in PasswordData. CreateUserHashAndSalt generates a
 * random salt and derives the hash. ValidateCredential decodes the stored pair, re-derives from
 * the candidate password and compares in fixed time. Both methods must keep the same iterations,
 * algorithm and length.
 */
using System;
using System.Security.Cryptography;

namespace Common.Security
{
    public static class SecurityHelper
    {
        private const int PasswordHashLength = 32;
        private const int SaltLength = 16;

        public static bool ValidateCredential(PasswordData passwordData, string passwordToVerify)
        {
            if (!TryFromBase64String(passwordData.PasswordSalt, out var salt)
                || !TryFromBase64String(passwordData.PasswordHash, out var passwordHash))
            {
                // Stored values that are not valid Base64 count as a failed match instead of
                // throwing.
                return false;
            }

            using (var rfc2898DeriveBytes = new Rfc2898DeriveBytes(passwordToVerify, salt, 1000, HashAlgorithmName.SHA1))
            {
                var hash = rfc2898DeriveBytes.GetBytes(PasswordHashLength);
                
                // FixedTimeEquals also returns false when the lengths differ, for example a stored
                // hash that is not 32 bytes.
                return hash.Length != 0 && CryptographicOperations.FixedTimeEquals(hash, passwordHash);
            }
        }

        private static bool TryFromBase64String(string base64, out byte[] result)
        {
            try
            {
                result = Convert.FromBase64String(base64);
                return true;
            }
            catch (FormatException) 
            {
                result = null;
                return false;
            }
        }

        public static PasswordData CreateUserHashAndSalt(string userPassword)
        {
            using (var rfc2898DeriveBytes = new Rfc2898DeriveBytes(userPassword, SaltLength, 1000, HashAlgorithmName.SHA1))
            {
                var hash = rfc2898DeriveBytes.GetBytes(PasswordHashLength);
                var salt = rfc2898DeriveBytes.Salt;
                
                var passwordHash = Convert.ToBase64String(hash);
                var passwordSalt = Convert.ToBase64String(salt);
                
                return new PasswordData(passwordSalt, passwordHash);
            }
        }
    }
}
