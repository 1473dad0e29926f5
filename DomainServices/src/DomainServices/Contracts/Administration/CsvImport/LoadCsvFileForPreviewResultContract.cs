/*
 * A load result whose rows are string lists, together with the entity fields available for
 * mapping.
 */
namespace DomainServices.Contracts.Administration.CsvImport;

public class LoadCsvFileForPreviewResultContract : LoadCsvFileResultContract<List<string>>
{
    public List<FieldInfoContract> EntityFields { get; set; }
}
