/*
 * Contract for processing an XtraReport using a dictionary of string parameters.
 */
using DevExpress.XtraReports.UI;

namespace DomainServices.Interfaces.Reports.Internal
{
    public interface IObjectDataSourceInjector
    {
        void Process(XtraReport report, Dictionary<string, string> parameters);
    }
}
