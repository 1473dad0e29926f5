/*
 * Starts processing of files whose formats come from TFileTypeEnum.
 */
namespace MiviZo.OfflineMapsServer.Interfaces.Services.Processors
{
    public interface IOfflineMapsServerFilesProcessorService<TFileTypeEnum> where TFileTypeEnum : Enum
    {
        Task ExecuteProcessingAsync();
    }
}
