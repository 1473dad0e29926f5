/*
 * Contract that compares two arrays of MAC address strings and returns one true or false.
 */
namespace Licensing.Interfaces;

public interface IMacAddressVerificationService
{
    bool Verify(string[] macAddresses1, string[] macAddresses2);
}
