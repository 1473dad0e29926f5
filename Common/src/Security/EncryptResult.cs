/*
 * Carries an encrypted value together with its salt, as strings.
 */
namespace Common.Security
{
    public class EncryptResult
    {
        public string EncryptedValue { get; set; }
        public string Salt { get; set; }
    }
}
