/*
 * Response that maps each string key to a nullable integer; the constructor does not create the
 * dictionary, so it stays null until it is assigned.
 */
using System.Collections.Generic;

namespace MiviZo.OfflineMapsServer.Contracts.Responses
{
    public class GetMultipleMapExtentsResponseContract : OfflineMapsServerSimpleResponseContract
    {
        public Dictionary<string, int?> MapExtents { get; set; }
        public GetMultipleMapExtentsResponseContract() : base(isSuccess: true, errorMessage: null)
        {
        }
    }
}
