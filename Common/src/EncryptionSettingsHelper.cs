/*
 * Encrypts and decrypts strings with RijndaelManagedEncryption, passing a machine identity as the
 * second argument. That identity is the motherboard serial number, read once in the static
 * constructor. Decryption falls back to the MAC address when the serial-number attempt fails.
 */
using System;
using Common.Encryption;
using Common.Logging;
using DeviceId;

namespace Common
{
    public static class EncryptionSettingsHelper
    {
        private static readonly string deviceId;

        static EncryptionSettingsHelper()
        {
            // Read once per process and reused by every Encrypt and Decrypt call.
            deviceId = new DeviceIdBuilder().AddMotherboardSerialNumber().ToString();
        }

        public static string Encrypt(string value)
        {
            return RijndaelManagedEncryption.EncryptRijndael(value, deviceId);
        }

        public static string Decrypt(string value, ILogger logger = null)
        {
            try
            {
                return RijndaelManagedEncryption.DecryptRijndael(value, deviceId);
            }
            catch (Exception e)
            {
                logger?.Error(e);
                // Any failure with the device id is retried with the MAC address; an exception
                // from that retry propagates to the caller.
                return DecryptWithMacAddressAsSalt(value);
            }
        }

        public static bool TryDecrypt(string value, ILogger logger, out string decryptedText)
        {
            // Set before the try so that the out value is empty when both decryption attempts
            // fail.
            decryptedText = string.Empty;
            try
            {
                decryptedText = Decrypt(value, logger);
                return true;
            }
            catch (Exception e)
            {
                logger?.Error(e);
                return false;
            }
        }

        [Obsolete]
        public static string EncryptWithMacAddressAsSalt(string value)
        {
            return RijndaelManagedEncryption.EncryptRijndael(value, NetworkInterfaceHelper.MacAddress);
        }

        [Obsolete]
        public static string DecryptWithMacAddressAsSalt(string value)
        {
            return RijndaelManagedEncryption.DecryptRijndael(value, NetworkInterfaceHelper.MacAddress);
        }
    }
}
