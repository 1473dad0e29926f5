/*
 * Returns records after giving default values to records with invalid enum values.
 */
namespace DomainServices.Interfaces.Administration.CsvImport;

internal interface IDefaultEnumValueSetterService
{
    List<T> SetForRecordsWithInvalidEnumValue<T>(List<T> records);
}
