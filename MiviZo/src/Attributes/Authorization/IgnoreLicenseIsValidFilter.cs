/*
 * Marker attribute with no members, used only by its presence, as on ApplicationController.
 */
namespace MiviZo.Attributes.Authorization
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class IgnoreLicenseIsValidFilter : Attribute
    {
    }
}
