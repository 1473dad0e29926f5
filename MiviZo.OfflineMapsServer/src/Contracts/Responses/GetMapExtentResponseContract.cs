/*
 * Adds a map's bounding coordinates and spatial reference id to the success flag and error
 * message; coordinates that are never set stay zero, so check IsSuccess before reading them.
 */
namespace MiviZo.OfflineMapsServer.Contracts.Responses
{
    public class GetMapExtentResponseContract : OfflineMapsServerSimpleResponseContract
    {
        public double XMax { get; set; }
        public double XMin { get; set; }
        public double YMax { get; set; }
        public double YMin { get; set; }
        public int SpatialReferenceWkid { get; set; }

        public GetMapExtentResponseContract(bool isSuccess = true, string errorMessage = null) : base( isSuccess, errorMessage)
        {
        }
    }
}
