/*
 * Keeps the latest import status event in memory: SetImportStatus replaces it and returns a
 * completed task, and GetImportStatus returns it, or null before any set.
 */
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.Administration.CsvImport;

namespace DomainServices.Services.Administration.CsvImport
{
    internal class CsvImportContainer : ICsvImportContainer
    {
        private ImportStatusChangedEvent ImportStatus { get; set; }

        public ImportStatusChangedEvent GetImportStatus()
        {
            return ImportStatus;
        }

        public Task SetImportStatus(ImportStatusChangedEvent importStatus)
        {
            ImportStatus = importStatus;
            return Task.FromResult(Task.CompletedTask);
        }
    }
}
