/*
 * Page of REST API landmark objects with the total count, page number and size, page count, and
 * next and previous flags, all set by the caller.
 */
using MiviZo.RestApi.Contracts.ObjectManagement;

namespace MiviZo.RestApi.Controllers
{
    public class GetLandmarkObjectsContract
    {
        public List<LandmarkObjectRestApiContract> LandmarkObjects { get; set; }
        public int TotalCount { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
        public int TotalPages { get; set; }
        public bool HasNextPage { get; set; }
        public bool HasPreviousPage { get; set; }
    }
}
