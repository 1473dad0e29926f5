/*
 * Shapes an in-progress material request for a form. It holds the request header fields, with a
 * full MissionPriority entity, and a list of requested materials, each carrying its orders.
 * MaterialsRequestLandmarkObjects describes a landmark object with its address, stock quantity and
 * symbol bytes, and the add-form contract uses it.
 */
using DomainModel.Entitites;
using Enums.EntityEnums;
using System;
using System.Collections.Generic;

namespace Contracts.LogisticModule
{
    public class MaterialsRequestInProgressFormContract
    {
        

        public Guid? Id { get; set; }

        public Guid MissionId { get; set; }

        /// <summary>
        /// Holds the entity type itself rather than a contract, unlike the flat priority fields of
        /// MaterialRequestContract.
        /// </summary>
        public MissionPriority Priority { get; set; }

        public MaterialRequestState Status { get; set; } = MaterialRequestState.Open;

        public string Comment { get; set; }

        public string RequestedBy { get; set; }

        public string RequesterContact { get; set; }

        public string DeliveryAddress { get; set; }

        public string DeliveryZipCode { get; set; }

        public string DeliveryCity { get; set; }

        public string RequesterUserName { get; set; }
        public string SectionName { get; set; }
        public List<MaterialsRequestOrders> RequestedMaterials { get; set; } = new List<MaterialsRequestOrders>();
    }

    public class MaterialsRequestLandmarkObjects
    {
        public Guid Id { get; set; }
        public string ObjectId { get; set; }   
        public string Abbreviation { get; set; }
        public string Name { get; set; }
        public string City { get; set; }
        public string PostCode { get; set; }
        public string Address { get; set; }

        /// <summary>
        /// Quantity of the material held at this landmark object.
        /// </summary>
        public double InStock { get; set; }
        public byte[] Symbol { get; set; }
    }

    public class MaterialsRequestOrders
    {
        public Guid Id { get; set; }
        public Guid PredefinedMaterialId { get; set; }
        public string Name { get; set; }
        public string UnitOfMeasure { get; set; }
        public bool DangerousGoods { get; set; }

        public double RequestedQuantity { get; set; }
        public DateTime RequestedDeliveryDate { get; set; }
        /// <summary>
        /// Orders placed for this material line, empty by default.
        /// </summary>
        public List<GetMaterialOrderContract> Orders { get; set; } = new List<GetMaterialOrderContract>();
    }
}
