/*
 * Contract that checks an ISignableObject and returns true or false.
 */
namespace Licensing.Interfaces;

public interface ISignableObjectVerificationService
{
    bool Verify(ISignableObject signableObject);
}
