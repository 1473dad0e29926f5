namespace DomainServices.Dto.Reports;

/// <summary>
/// Logo report dto
/// </summary>
public class LogoReportDto
{
    /// <summary>
    /// Logo
    /// </summary>
    public byte[] Logo { get; set; }
}
