/*
 * An object carrying a Signature string alongside an Information string, both readable and
 * settable.
 */
namespace Licensing.Interfaces;

public interface ISignableObject
{
    string Signature { get; set; }
    string Information { get; set; }
}
