/*
 * Extends the landmark object contact form with separate private and business phone and email
 * strings for a person contact in CSV import.
 */
using DomainServices.Contracts.ObjectManagement;

namespace DomainServices.Contracts.Administration.CsvImport
{
    public class CsvImportLandmarkObjectContactPersonFormContract : LandmarkObjectContactFormContract
    {
        public string PhonePrivate { get; set; }
        public string PhoneBusiness { get; set; }
        public string EmailPrivate { get; set; }
        public string EmailBusiness { get; set; }
    }
}
