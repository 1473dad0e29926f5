/*
 * Extends the material row with its predefined material id, a warehouse label, reserved and
 * available quantities, and a warehouse count that defaults to zero.
 */
using System;

namespace Contracts.LogisticModule
{
    public class MaterialInventoryContract : MaterialContract
    {
        public Guid PredefinedMaterialId { get; set; }
        public string WarehouseToDisplay { get; set; }
        public double ReservedQuantity { get; set; }
        public double AvailableQuantity { get; set; }
        public int AvailableWarehousesCount { get; set; } = 0;
    }
}
