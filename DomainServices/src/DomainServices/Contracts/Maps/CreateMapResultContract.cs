/*
 * Extends an operation result for map creation with the new map id, held as a string, and the
 * basemap id; the message defaults to empty.
 */
using DomainServices.Contracts.Common;
using System;

namespace DomainServices.Contracts.Maps
{
    public class CreateMapResultContract : OperationResultContract
    {
        public string MapId { get; set; }

        public Guid BasemapId { get; set; }
        public CreateMapResultContract(bool success, string mapId, Guid basemapId, string message = "") : base(success, message)
        {
            MapId = mapId;
            BasemapId = basemapId;
        }
    }
}
