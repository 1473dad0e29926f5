/*
 * Extends the operation result with the object category tree order as it stands after a placement
 * change.
 */
using System.Collections.Generic;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.DepartmentsStations
{
    public class ObjectCategoryPlacementChangeResult : OperationResultContract
    {
        public List<ObjectCategoryTreeContract> UpdatedOrder { get; set; }
    }
}
