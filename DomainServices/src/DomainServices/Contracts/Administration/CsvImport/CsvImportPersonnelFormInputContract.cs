/*
 * Reuses the personnel form input as the CSV import row type without adding any members.
 */
using DomainServices.Contracts.Administration.Resources.Personnel;

namespace DomainServices.Contracts.Administration.CsvImport;

public class CsvImportPersonnelFormInputContract : PersonnelFormInputContract
{
    public CsvImportPersonnelFormInputContract()
    {
    }
}
