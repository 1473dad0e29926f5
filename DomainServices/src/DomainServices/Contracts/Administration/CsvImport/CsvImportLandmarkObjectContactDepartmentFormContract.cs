/*
 * Extends the landmark object contact form with business phone and email fields for a department
 * contact in CSV import.
 */
using DomainServices.Contracts.ObjectManagement;

namespace DomainServices.Contracts.Administration.CsvImport
{
    public class CsvImportLandmarkObjectContactDepartmentFormContract : LandmarkObjectContactFormContract
    {
        public string PhoneBusiness { get; set; }
        public string EmailBusiness { get; set; }
    }
}
