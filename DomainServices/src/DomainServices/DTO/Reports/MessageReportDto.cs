using Dto.Reports;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports;

/// <summary>
/// The Message list is not initialised and stays null until the caller assigns it.
/// </summary>
public class MessageReportDto : BaseReportDto
{
    public List<MessageEntityReportDto> Message { get; set; }

    /// <summary>
    /// The same messages split by direction; filled only when every message is incoming or outgoing.
    /// </summary>
    public List<MessageEntityReportDto> OutgoingMessage { get; set; }
    public List<MessageEntityReportDto> IncomingMessage { get; set; }
}
