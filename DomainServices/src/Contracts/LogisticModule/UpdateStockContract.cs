/*
 * Holds stock quantities and either a predefined material id or a free-text name and unit, and
 * validates that combination.
 */
using System;

namespace Contracts.LogisticModule
{
    public class UpdateStockContract
    {
        public double Quantity { get; set; }
        public double TargetQuantity { get; set; }
        public double ReservedQuantity { get; set; }
        public Guid? PredefinedMaterialId { get; set; }
        public string Name { get; set; }
        public string UnitOfMeasure { get; set; }
        public bool DangerousGoods { get; set; }
        /// <summary>
        /// Quantity 0 passes and a negative quantity fails; TargetQuantity and ReservedQuantity are
        /// not checked.
        /// </summary>
        public bool IsValid(out string s)
        {
            s = string.Empty;
            if (Quantity < 0)
            {
                s = "Quantity must be equal or greater than zero.";
                return false;
            }
            // A null id and an empty id both count as missing, so Name and UnitOfMeasure must then
            // both be non-blank.
            if (PredefinedMaterialId == null || PredefinedMaterialId == Guid.Empty)
            {
                if (string.IsNullOrWhiteSpace(Name) || string.IsNullOrWhiteSpace(UnitOfMeasure))
                {
                    s = "Either PredefinedMaterialId must be provided or Name and UnitOfMeasure must be specified.";
                    return false;
                }
            }
            return true;
        }
    }
}
