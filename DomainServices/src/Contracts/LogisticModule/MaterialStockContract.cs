/*
 * Builds a stock view from a Stock entity, adding stock ids and quantities to the material fields
 * inherited from MaterialContract. A null entity throws ArgumentNullException.
 */
using DomainModel.Common.Entities;
using DomainModel.Entitites;
using System;

namespace Contracts.LogisticModule
{
    public class MaterialStockContract : MaterialContract
    {
        public Guid Id { get; set; }
        public Guid LandmarkObjectId { get; set; }
        public Guid PredefinedMaterialId { get; set; }
        public double ReservedQuantity { get; set; }
        public double AvailableQuantity { get; set; }
        public double? TargetQuantity { get; set; }

        public MaterialStockContract(Stock existing)
        {
            if (existing is null)
            {
                throw new ArgumentNullException(nameof(existing));
            }
            // With no predefined material loaded, Name and UnitOfMeasure become null (the ! only
            // silences warnings) and DangerousGoods becomes false.
            Name = existing.PredefinedMaterial?.Name!;
            UnitOfMeasure = existing.PredefinedMaterial?.UnitOfMeasure!;
            DangerousGoods = existing.PredefinedMaterial?.DangerousGoods ?? false;
            Quantity = existing.Quantity;
            ReservedQuantity = existing.ReservedQuantity;
            LastUpdated = existing.LastUpdated;
            Id = existing.Id;
            LandmarkObjectId = existing.LandmarkObjectId;
            PredefinedMaterialId = existing.PredefinedMaterialId;
            // Must follow the Quantity and ReservedQuantity assignments above. Example: 10 in
            // stock with 3 reserved gives 7; later changes to either value are not reflected.
            AvailableQuantity = Quantity - ReservedQuantity;
            TargetQuantity = existing.TargetQuantity;
        }
        public MaterialStockContract()
        {
        }
    }
}
