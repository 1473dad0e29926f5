/*
 * Exposes the RabbitMQ configuration template by reading an embedded resource of this assembly as
 * text; each property access reads the resource anew.
 */
using System.Reflection;

namespace DomainServices.Services.Administration.Synchronization;

public static class EmbeddedFileProviderExtension
{
    public static string RabbitMqConfigTemplate => ReadResource("DomainServices.EmbeddedFiles.RabbitMq.rabbitmq.conf");
       
    private static string ReadResource(string fileName)
    {
        using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(fileName);
        using var reader = new StreamReader(stream);
        return reader.ReadToEnd();
    }
}
