
namespace DomainServices.Interfaces.Reports.Internal
{
    /// <summary>
    /// Interface for Report Definitions
    /// </summary>
    public interface IReportDefinition<TReportInput>
    {
        /// <summary>
        /// The typed input this report is built from.
        /// </summary>
        TReportInput GetInputData();

        /// <summary>
        /// Reads parameters sent to the link and 
        /// adds any missing sql parameters
        /// </summary>
        Dictionary<string, string> GetParameters();
    }
}
