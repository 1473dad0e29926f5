/*
 * Landmark object search request with optional filters; paging defaults to page 1 with 50 items
 * per page.
 */
namespace MiviZo.RestApi.Controllers
{
    public class GetLandmarkObjectsRequest
    {
        public string Search { get; set; }
        public Guid? LandmarkObjectTypeId { get; set; }
        public string? ObjectId { get; set; }
        public int? ObjectAutoId { get; set; }
        public int Page { get; set; } = 1;
        public int PageSize { get; set; } = 50;
    }
}
