/*
 * Holds a password salt and hash as strings; SecurityHelper writes and reads both in Base64.
 */
namespace Common.Security
{
    public class PasswordData
    {
        public string PasswordSalt { get; set; }
        
        public string PasswordHash { get; set; }

        public PasswordData(string passwordSalt, string passwordHash)
        {
            PasswordSalt = passwordSalt;
            PasswordHash = passwordHash;
        }
    }
}
