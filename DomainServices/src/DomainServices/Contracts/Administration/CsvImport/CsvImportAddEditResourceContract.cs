/*
 * Extends the resource add/edit input with fields a CSV row supplies: the resource type id as
 * text, an optional service type, a monitoring id and OPTA.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.Resources;

namespace DomainServices.Contracts.Administration.CsvImport
{
    public class CsvImportAddEditResourceContract : AddEditResourceContract
    {
        public string ResourceTypeIdAsString { get; set; }
        public ResourceServicesEnum? ServiceTypeNullable { get; set; }
        public string MonitoringId { get; set; }
        public string OPTA { get; set; }
    }
}
