using Dto.Reports;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports;

/// <summary>
/// The Message list is not initialised and stays null until the caller assigns it.
/// </summary>
public class MessageReportDto : BaseReportDto
{
    public List<MessageEntityReportDto> Message { get; set; }
}
