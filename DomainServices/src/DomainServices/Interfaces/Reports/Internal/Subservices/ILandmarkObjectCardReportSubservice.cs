/*
 * Contract for rendering a landmark object's card report as bytes and for creating or updating
 * that card.
 */
namespace DomainServices.Interfaces.Reports.Internal.Subservices;

public interface ILandmarkObjectCardReportSubservice
{
    Task<byte[]> ExecuteReport(Guid landmarkObjectId);
    Task CreateOrUpdateCard(Guid landmarkObjectId);
}
