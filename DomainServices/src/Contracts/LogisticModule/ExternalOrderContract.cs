/*
 * Flattens an ExternalOrder entity, with its supplier and item materials, into a transfer object
 * whose items are ExternalOrderItemContract rows. The entity constructor copies scalar fields
 * directly. Where navigation data is missing it puts in empty strings, false or an empty list, so
 * callers get non-null names and items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enums.EntityEnums;
using DomainModel.Entitites;

namespace Contracts.LogisticModule
{
    public class ExternalOrderContract
    {
        /// <summary>
        /// Parameterless constructor for filling the contract property by property. In that case
        /// Items starts as an empty list.
        /// </summary>
        public ExternalOrderContract() { }

        public ExternalOrderContract(ExternalOrder entity)
        {
            // A null entity throws ArgumentNullException rather than producing a half-filled
            // contract.
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            Id                = entity.Id;
            SupplierId        = entity.SupplierId;
            // SupplierName falls back to an empty string when the Supplier navigation is null.
            SupplierName      = entity.Supplier?.Name ?? string.Empty;
            Street            = entity.Street;
            StreetNumber      = entity.StreetNumber;
            ZipCode           = entity.ZipCode;
            City              = entity.City;
            Status            = entity.Status;
            LandmarkObjectId  = entity.LandmarkObjectId;
            DateCreated       = entity.DateCreated;
            DateModified      = entity.DateModified;
            // Each item takes its name, unit and dangerous-goods flag from its PredefinedMaterial,
            // falling back to empty strings or false when that is null. A null Items collection
            // gives an empty list rather than null.
            Items             = entity.Items?.Select(i => new ExternalOrderItemContract
                                {
                                    Id                 = i.Id,
                                    PredefinedMaterialId = i.PredefinedMaterialId,
                                    Name               = i.PredefinedMaterial?.Name ?? string.Empty,
                                    UnitOfMeasure      = i.PredefinedMaterial?.UnitOfMeasure ?? string.Empty,
                                    DangerousGoods     = i.PredefinedMaterial?.DangerousGoods ?? false,
                                    Quantity           = i.Quantity
                                }).ToList()
                                ?? new List<ExternalOrderItemContract>();
        }

        public Guid                          Id               { get; set; }
        public Guid                          SupplierId       { get; set; }
        public string                        SupplierName     { get; set; }
        public string                        Street           { get; set; }
        public string                        StreetNumber     { get; set; }
        public string                        ZipCode          { get; set; }
        public string                        City             { get; set; }
        public ExternalOrderState              Status           { get; set; }
        public Guid                          LandmarkObjectId { get; set; }
        public DateTime                      DateCreated      { get; set; }
        public DateTime                      DateModified     { get; set; }
        public List<ExternalOrderItemContract> Items          { get; set; } = new();
    }
}
