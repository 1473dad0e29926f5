/*
 * Wraps a list of landmark object cards in a BaseReportDto. The constructor starts Items as an
 * empty list, so it is not null after creation.
 */
using Dto.Reports;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports;

public class LandmarkObjectCardReportDto : BaseReportDto
{
    public List<LandmarkObjectCardDto> Items { get; set; }

    public LandmarkObjectCardReportDto()
    {
        Items = new List<LandmarkObjectCardDto>();
    }
}
