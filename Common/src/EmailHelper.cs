/*
 * Decides whether a string is a bare email address by parsing it with MailAddress.
 */
using System;
using System.Net.Mail;

namespace Common
{
    public static class EmailHelper
    {
        public static bool IsEmail(string email)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(email))
                    return false;

                var addr = new MailAddress(email);
                // The parsed Address must equal the input exactly, so a display-name form with
                // angle brackets parses but returns false.
                return addr.Address == email;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
