/*
 * Processing states of an uploaded file. The base service builds a processable item only in
 * ProcessedSuccess.
 */
namespace MiviZo.OfflineMapsServer.Enums
{
    public enum OfflineMapsServerProcessingStateEnum
    {
        NotProcessed = 1,
        ProcessedSuccess = 2,
        ProcessedNotSuccessRetryPossible = 3,
        ProcessedNotSuccesRetryNotPossible = 4
    }
}
