/*
 * An inventory entry plus a breakdown by landmark, which starts as an empty list.
 */
using System.Collections.Generic;

namespace Contracts.LogisticModule
{
    public class MaterialInventoryDetailContract : MaterialInventoryContract
    {
        public List<InventoryLandmarkContract> Landmarks { get; set; } = new();
    }
}
