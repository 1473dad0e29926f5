/*
 * Maps a CSV import row to a Stock entity and back. It reuses the quantity and material fields and
 * the validation of UpdateStockContract, and adds the stock id, the landmark object id and the
 * source row number.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.CsvImport;
using System;

namespace Contracts.LogisticModule
{
    public class StockCsvContract : UpdateStockContract, IFormInputContract, IConvertableToEntity<Stock>, IFillableFromEntity<Stock>,ICsvImportContractWithRowNumber
    {

        public Guid? Id { get; set; }
        public Guid LandMarkObjectId { get; set; }

        public int? CsvImportFileRowNumber { get; set; }

        public UniqueValueContract GetUniqueValueContract()
        {
            // Keyed by LandMarkObjectId, with the material Name and the landmark id as values; Id
            // takes no part in the key.
            return new UniqueValueContract(LandMarkObjectId, [Name, LandMarkObjectId.ToString()]);
        }

        /// <summary>
        /// With no entity given, creates one and copies Id if present; an existing entity keeps its
        /// own Id. Only Quantity, PredefinedMaterialId and TargetQuantity are written, and
        /// LandMarkObjectId is never set here.
        /// </summary>
        public Stock GetEntity(Stock entity = null)
        {
            if (entity is null)
            {
                entity = new Stock();
                if (Id.HasValue)
                {
                    entity.Id = Id.Value;
                }
            }
            entity.Quantity = Quantity;
            // A missing material id becomes Guid.Empty.
            entity.PredefinedMaterialId = PredefinedMaterialId ?? Guid.Empty;
            entity.TargetQuantity = TargetQuantity;
            return entity;
        }

        /// <summary>
        /// Reads ReservedQuantity, which GetEntity does not write back; LandMarkObjectId is not
        /// filled, and the material fields come out null or false when no predefined material is
        /// loaded.
        /// </summary>
        public void FillFromEntity(Stock entity)
        {
            Id = entity.Id;
            Quantity = entity.Quantity;
            TargetQuantity = entity.TargetQuantity;
            ReservedQuantity = entity.ReservedQuantity;
            PredefinedMaterialId = entity.PredefinedMaterialId;
            Name = entity.PredefinedMaterial?.Name;
            UnitOfMeasure = entity.PredefinedMaterial?.UnitOfMeasure;
            DangerousGoods = entity.PredefinedMaterial?.DangerousGoods ?? false;
        }
    }
}
