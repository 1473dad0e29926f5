/*
 * Gathers the fields of a material request form for one mission. These are the priority, comment,
 * requester identity and contact, delivery address, section name, status and the requested
 * materials.
 */
using System;
using System.Collections.Generic;
using Enums.EntityEnums;
using DomainServices.Contracts.Administration.MissionPriorities;

namespace Contracts.LogisticModule
{
    public class MaterialRequestAddFormContract
    {
        public Guid? Id { get; set; }
        public Guid MissionId { get; set; }
        public MissionPriorityContract Priority { get; set; }
        public string Comment { get; set; }
        public string RequestedBy { get; set; }
        public string RequesterContact { get; set; }
        public string DeliveryAddress { get; set; }
        public string DeliveryZipCode { get; set; }
        public string DeliveryCity { get; set; }
        public string RequesterUserName { get; set; }
        public string SectionName { get; set; }
        
        /// <summary>
        /// Unless a caller sets them, Status starts as Open and RequestedMaterials as an empty
        /// list, never null.
        /// </summary>
        public MaterialRequestState Status { get; set; } = MaterialRequestState.Open;
        public List<MaterialsAddFormRequestContract> RequestedMaterials { get; set; } = new();
    }
}
