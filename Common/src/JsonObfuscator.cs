/*
 * Masks credential values inside JSON text with a fixed string, using one case-insensitive regular
 * expression per known property name. Password-like names are always processed. Login-like names
 * are processed only when some password value actually changed, so user names stay visible unless
 * the payload also carried a secret. The result holds the masked text, whether it changed, and the
 * elapsed time.
 */
using Common.Logging;

using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

namespace Common {

    public class JsonObfuscator {
        private static readonly string[] namesForPasswordProperty = new [] {
            "ArcgisPassword",
            "CertificatePassword",
            "CertificatePasswordSalt",
            "BranemexLivePassword",
            "EmailPassword",
            "EncryptedPassword",
            "InboxPassword",
            "MasterPassword",
            "NewPassword",
            "OldPassword",
            "Password",
            "PasswordConfirm",
            "PasswordForAdministratorUser",
            "PasswordHash",
            "PasswordSalt",
            "QueuePassword",
            "SMTPPassword",
            "Salt",
            "ServiceAccountPassword",
            "SslCertificatePassword",
            "SslServerCertificateKeyPassword",
            "StreamPassword",
        };

        private static readonly string[] namesForLoginProperty = new [] {
            "ArcgisUserName",
            "BranemexLiveUser",
            "EmailUser",
            "InboxUser",
            "Login",
            "MasterUsername",
            "QueueUsername",
            "ServiceAccountName",
            "SMTPUser",
            "StreamLogin",
            "User",
            "UserName",
            "Username",
        };

        public const string ReplacementValue = "***";
        /// <summary>
        /// The named label group is written back, followed by the quote-colon-quote separator and
        /// the mask, so only the value part of each match changes.
        /// </summary>
        private static readonly string regexReplacement = $"${{label}}\":\"{ReplacementValue}";

        /// <summary>
        /// Runs after every static field initializer, including the null ones below, so the arrays
        /// assigned here are kept.
        /// </summary>
        static JsonObfuscator() {
            passwordPropertyRegexes = namesForPasswordProperty.Select((propertyName) => GetRegex(propertyName)).ToArray();
            loginPropertyRegexes = namesForLoginProperty.Select((propertyName) => GetRegex(propertyName)).ToArray();
        }

        private static readonly Regex[] passwordPropertyRegexes = null;
        private static readonly Regex[] loginPropertyRegexes = null;

        public static ObfuscationResult Obfuscate(string json, ILogger logger = null) {
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            var obfuscatedJson = json;

            try {
                foreach (var regex in passwordPropertyRegexes) {
                    obfuscatedJson = regex.Replace(obfuscatedJson, regexReplacement);
                }


                // A password that already equals the mask leaves the text unchanged and so also
                // skips the login pass.
                if (json != obfuscatedJson) {
                    foreach (var regex in loginPropertyRegexes) {
                        obfuscatedJson = regex.Replace(obfuscatedJson, regexReplacement);
                    }
                }
            } catch (Exception ex) {
                // A failure, such as a null json argument, is logged, and the text replaced so far
                // is returned.
                logger?.Error(ex);
            } finally {
                stopWatch.Stop();
            }

            return new ObfuscationResult {
                Json = obfuscatedJson,
                AnyPropertyObfuscated = json != obfuscatedJson,
                ObfuscationTime = stopWatch.Elapsed,
            };
        }

        private static Regex GetRegex(string propertyName) {
            // The name must be followed directly by the quote-colon-quote separator with no
            // whitespace. The value then runs to the first quote without a backslash before it, so
            // "Password":"a\"b" becomes "Password":"***". The name is not anchored, so Password
            // also matches the tail of OldPassword.
            var nameRegexPart = $"(?<label>{propertyName})\":\"";
            var regexString = nameRegexPart + "((?<value>\\\\\"|[^\"])*)";
            return new Regex(regexString, RegexOptions.IgnoreCase | RegexOptions.Multiline);
        }

        public class ObfuscationResult {
            public string Json { get; set; }
            public bool AnyPropertyObfuscated { get; set; }
            public TimeSpan ObfuscationTime { get; set; }
        }
    }
}
