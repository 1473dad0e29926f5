namespace DomainServices.Interfaces.Reports.Internal
{
    /// <summary>
    /// Interface for Microsoft Report Definitions
    /// </summary>
    public interface IMicrosoftReportDefinition<TReportInput> : IReportDefinition<TReportInput>
    {
        /// <summary>
        /// Path of the report template file.
        /// </summary>
        string TemplatePath { get; }
    }
}
