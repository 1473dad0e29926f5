/*
 * Contract that turns an ISignableObject into a byte array.
 */
namespace Licensing.Interfaces;

public interface ISignableObjectAsByteArrayProviderService
{
    byte[] Get(ISignableObject signableObject);
}
