/*
 * Builds a CsvHelper ClassMap for T1 from field names; T1 is independent of T.
 */
using CsvHelper.Configuration;

namespace DomainServices.Interfaces.Administration.CsvImport;

internal interface ICsvImportClassMapService<T>
{
    ClassMap<T1> GetClassMap<T1>(List<string> mapFields);
}
