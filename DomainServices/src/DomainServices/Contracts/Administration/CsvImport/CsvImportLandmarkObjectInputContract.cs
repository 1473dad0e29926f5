/*
 * Adds no members to LandmarkObjectInputContract and only gives CSV import its own type.
 */
using DomainServices.Contracts.ObjectManagement;

namespace DomainServices.Contracts.Administration.CsvImport
{
    public class CsvImportLandmarkObjectInputContract : LandmarkObjectInputContract
    {
    }
}
