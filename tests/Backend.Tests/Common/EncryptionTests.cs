using Common.Encryption;
using Common.Encryption.Exceptions;

namespace Backend.Tests.CommonParts;

public class EncryptionTests
{
    [Fact]
    public void Encrypted_value_decrypts_only_with_its_own_salt()
    {
        var result = RijndaelManagedEncryption.EncryptRijndael("secret");

        Assert.NotEqual("secret", result.EncryptedValue);
        Assert.Equal("secret", RijndaelManagedEncryption.DecryptRijndael(result.EncryptedValue, result.Salt));
        Assert.NotEqual(result.EncryptedValue, RijndaelManagedEncryption.EncryptRijndael("secret", "other-salt"));
    }

    [Fact]
    public void Cipher_text_that_is_not_base64_is_rejected()
    {
        Assert.Throws<RijndaelManagedEncryptionException_CipherNotBase64>(() => RijndaelManagedEncryption.DecryptRijndael("not base64!", "salt"));
    }
}
