/*
 * Header, footer and organization address texts for reports, all plain strings with no mapping or
 * checks in this class.
 */
namespace DomainServices.Contracts.Administration.Reports
{
    public class ReportDataContract
    {
        public string Header { get; set; }
        public string Organization { get; set; }
        public string Footer { get; set; }
        public string Street { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
    }
}
