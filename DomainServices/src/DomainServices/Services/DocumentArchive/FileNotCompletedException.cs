/*
 * Signals that a file's completion is below 100 when its sync events are built.
 */
namespace DomainServices.Services.DocumentArchive;

internal class FileNotCompletedException:Exception
{
    public FileNotCompletedException()
    {
    }
}
