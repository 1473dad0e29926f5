/*
 * Contract for building an Activation from an activation XML document.
 */
using System.Xml;

namespace Licensing.Interfaces;

public interface IActivationProviderService
{
    Activation Get(XmlDocument activationXml);
}
