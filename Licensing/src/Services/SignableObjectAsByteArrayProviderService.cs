/*
 * Supplies the bytes that are hashed and signature-checked: the UTF-8 encoding of the object's
 * Information text.
 */
using Licensing.Interfaces;
using System.Text;

namespace Licensing.Services
{
    public class SignableObjectAsByteArrayProviderService : ISignableObjectAsByteArrayProviderService
    {
        public byte[] Get(ISignableObject signableObject)
        {
            return Encoding.UTF8.GetBytes(signableObject.Information);
        }
    }
}
