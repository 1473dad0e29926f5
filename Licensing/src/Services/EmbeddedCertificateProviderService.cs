/*
 * Loads the public certificate embedded as a manifest resource in the Licensing assembly and
 * returns it as an X509Certificate2, throwing when the stream yields fewer bytes than its stated
 * length.
 */
using System;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using Licensing.Interfaces;

namespace Licensing.Services;

public class EmbeddedCertificateProviderService : IEmbeddedCertificateProviderService
{
    public X509Certificate2 Get()
    {
        const string certResourceName = nameof(Licensing) + ".Certificate." + "CommandPublic.cer";

        var assembly = Assembly.GetExecutingAssembly();

        using var resFilestream = assembly.GetManifestResourceStream(certResourceName);
        var certificateBytes = new byte[resFilestream.Length];
        var numBytesToRead = (int)resFilestream.Length;
        // The whole resource is read in one Read call; a short read ends in the exception below
        // rather than in a partial certificate.
        var numBytesRead = resFilestream.Read(certificateBytes, 0, numBytesToRead);

        if (numBytesRead != resFilestream.Length)
        {
            throw new Exception("Invalid certificate length");
        }

        return new X509Certificate2(certificateBytes);
    }
}
