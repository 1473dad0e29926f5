/*
 * Pairs a value read from a CSV cell with the value it maps to.
 */
namespace DomainServices.Contracts.Administration.CsvImport
{
    public class AvailableValueMappingContract
    {
        public string CsvValue { get; set; }
        public string MappedValue { get; set; }
    }
}
