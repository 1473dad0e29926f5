/*
 * Holds an account user name plus an encrypted password and its salt, updated from user input by
 * Fill.
 */
using System;
using Common.Encryption;

namespace DomainServices.Settings.Shared
{
    public class ArcgisAccountSetting
    {
        public String Password
        {
            get;
            set;
        }

        public String PasswordSalt
        {
            get;
            set;
        }

        public String UserName
        {
            get;
            set;
        }

        /// <summary>
        /// Returns false and changes nothing when neither the stored nor the input user name is
        /// set. Otherwise the password changes only when flagged: a non-empty input is encrypted
        /// with a fresh salt, and an empty one clears both fields. The user name is always replaced
        /// by the input, so a stored "u1" with input "" ends as "".
        /// </summary>
        public Boolean Fill(IArcgisAccountInput arcgisAccountInput)
        {

            if (string.IsNullOrEmpty(UserName) && string.IsNullOrEmpty(arcgisAccountInput.ArcgisUserName))
            {
                return false;
            }

            if (arcgisAccountInput.IsArcgisPasswordChanged)
            {
                if (!String.IsNullOrEmpty(arcgisAccountInput.ArcgisPassword))
                {
                    // generate and write password and PasswordSalt
                    String passwordSalt = Encryptor.GenerateRandomSalt();
                    Password = RijndaelManagedEncryption.EncryptRijndael(arcgisAccountInput.ArcgisPassword, passwordSalt);
                    PasswordSalt = passwordSalt;
                }
                else
                {
                    // delete password and salt
                    Password = null;
                    PasswordSalt = null;
                }
            }
            UserName = arcgisAccountInput.ArcgisUserName;

            return true;
        }
    }
}
