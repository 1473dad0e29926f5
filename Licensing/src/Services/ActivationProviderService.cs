/*
 * Builds an Activation object from an activation XML document by reading each field from the first
 * matching descendant node through XmlDocumentHelper. A null document yields null rather than an
 * empty Activation.
 */
using System.Linq;
using System.Xml;
using Common;
using Licensing.Interfaces;

namespace Licensing.Services;

public class ActivationProviderService : IActivationProviderService
{
    public Activation Get(XmlDocument activationXml)
    {
        if (activationXml == null) return null;

        return new Activation
        {
            DatabaseName = XmlDocumentHelper.GetNodeValue<string>(activationXml, ".//DatabaseName"),

            LicenseHash = XmlDocumentHelper.GetNodeValue<string>(activationXml, ".//LicenseHash"),

            MacAddresses = GetMacAddresses(activationXml, ".//MacAdresses"),

            Signature = XmlDocumentHelper.GetNodeValue<string>(activationXml, ".//Signature"),

            Information = XmlDocumentHelper.GetNodeOuterXml(activationXml, ".//Information")
        };
    }

    private string[] GetMacAddresses(XmlDocument activationXml, string xpathLicense)
    {
        var licenseMacAdresses = XmlDocumentHelper.GetNodeValue<string>(activationXml, xpathLicense);

        // The node text is a comma-separated list, so "A,B" becomes ["A","B"]; when the helper
        // returns null, the ?. makes the result a null array rather than an empty one.
        return licenseMacAdresses?.Split(',').ToArray();
    }
}
