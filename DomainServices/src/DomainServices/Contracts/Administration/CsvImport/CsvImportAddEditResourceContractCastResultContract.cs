/*
 * Result of turning a CSV row into a resource contract; HasError is true whenever Error is
 * non-null, whatever Contract holds.
 */
using DomainServices.Contracts.Administration.Resources;

namespace DomainServices.Contracts.Administration.CsvImport;

public class CsvImportAddEditResourceContractCastResultContract
{
    public AddEditResourceContract Contract { get; set; }
    public ImportErrorContract Error { get; set; }
    public bool HasError => Error != null;
}
