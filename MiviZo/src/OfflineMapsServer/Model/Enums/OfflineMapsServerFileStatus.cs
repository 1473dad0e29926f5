/*
 * Processing states for an offline map server file, implicitly numbered from 0 (NotProcessed).
 */
namespace MiviZo.OfflineMapsServer.Model.Enums
{
    public enum OfflineMapsServerFileStatus
    {
        NotProcessed,
        DuringProcessing,
        Processed
    }
}
