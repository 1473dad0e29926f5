/*
 * Wraps one report type name, given to the constructor.
 */
namespace DomainServices.Contracts.Administration.Reports
{
    public class ReportTypeContract
    {
        public string Name { get; set; }

        public ReportTypeContract(string name)
        {
            Name = name;
        }
    }
}
