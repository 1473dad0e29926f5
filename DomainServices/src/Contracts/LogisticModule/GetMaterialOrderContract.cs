/*
 * Builds a read model for one OrderedMaterial by extending MaterialsRequestContract with order
 * state, dates, delivery and stock figures, and an optional landmark summary. The constructor
 * copies order and material fields and works out the stock held at the order's landmark. It fills
 * LandmarkObject only when a landmark entity is passed in.
 */
using System;
using System.Linq;
using Enums.EntityEnums;
using DomainModel.Entitites;

namespace Contracts.LogisticModule
{
    public class GetMaterialOrderContract : MaterialsRequestContract
    {
        public GetMaterialOrderContract(OrderedMaterial order, LandmarkObject landmarkObject = null)
        {
            // A null order throws ArgumentNullException before any field is read.
            if (order == null)
                throw new ArgumentNullException(nameof(order));

            PredefinedMaterialId = order.PredefinedMaterialId;
            RequestedQuantity = order.OrderedQuantity;
            LandmarkObjectId = order.LandmarkObjectId;

            Id = order.Id;
            // Name, unit and the dangerous-goods flag are read from PredefinedMaterial without a
            // null check, so that navigation must be loaded on the order.
            Name = order.PredefinedMaterial.Name;
            UnitOfMeasure = order.PredefinedMaterial.UnitOfMeasure;
            State = order.State;
            DateCreated = order.DateCreated;
            DateModified = order.DateModified;
            RequestedDeliveryDate = order.RequestedDeliveryDate;
            DeliveredQuantity = order.DeliveredQuantity;
            DangerousGoods = order.PredefinedMaterial.DangerousGoods;
            OrganogramAreaId = order.OrganogramAreaId;
            OrganogramStockQuantity = order.OrganogramStockQuantity;
            // Adds up the quantities of the material's stock items at the order's landmark; for
            // example, stock items of 5 and 3 there give 8. If there is no landmark id or
            // StockItems is null, the result is 0.
            QuantityInStock = order.LandmarkObjectId is not null
                ? order.PredefinedMaterial.StockItems?.Where(si => si.LandmarkObjectId == order.LandmarkObjectId.Value).Sum(si => si.Quantity) ?? 0
                : 0;

            // Without a landmark argument, LandmarkObject stays null even when LandmarkObjectId is
            // set.
            if (landmarkObject is not null)
            {
                LandmarkObject = new MaterialsRequestLandmarkObjects
                {
                    Id = landmarkObject.Id,
                    Name = landmarkObject.Name,
                    Abbreviation = landmarkObject.Abbreviation,
                    Address = landmarkObject.StreetAndNumberOrPoi,
                    PostCode = landmarkObject.PostCode,
                    City = landmarkObject.City,
                    Symbol = landmarkObject.Symbol?.Image,
                };
            }
        }
        
        public string WareHouseName { get; set; }
        public double? DeliveredQuantity { get; set; }
        public double QuantityInStock { get; set; }

        public Guid? LandmarkObjectId { get; set; }
        public MaterialsRequestLandmarkObjects? LandmarkObject { get; set; }

        public MaterialOrderState State { get; set; }

        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        
        public Guid? OrganogramAreaId { get; set; }
        public double? OrganogramStockQuantity { get; set; }
    }
}
