/*
 * Converts material requests between the MaterialRequest entity and a flat contract, and validates
 * incoming requests. The entity constructor reads the entity and its loaded navigation properties
 * (user, area, priority, documents, materials, role, department station) into display fields, with
 * fallbacks when they are null. GetEntity builds a new entity from the contract, and IsValid
 * checks the contract's fields. MaterialRequestDocumentContract is a plain copy of a request
 * document's ids, name and extension.
 */
using Contracts.Material;
using DomainModel.Entitites;
using Enums;
using Enums.EntityEnums;
using DomainServices.Contracts.Administration.MissionPriorities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Contracts.LogisticModule
{

    public class MaterialRequestContract
    {
        public Guid? Id { get; set; }

        public Guid MissionId { get; set; }

        public Guid RequesterRoleId { get; set; }

        public Guid? PriorityId { get; set; }

        public string Comment { get; set; }

        public string RequestedBy { get; set; }

        public string RequesterContact { get; set; }

        public string DeliveryAddress { get; set; }

        public string DeliveryZipCode { get; set; }

        public string DeliveryCity { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }

        public string RequesterUserName { get; set; }

        public Guid? OrganogramAreaId { get; set; }

        public string OrganogramArea { get; set; }

        public List<MaterialsRequestContract> RequestedMaterials { get; set; } = new List<MaterialsRequestContract>();

        public MissionPriorityColorEnumContract? PriorityColorEnum { get; set; }
        public string PriorityName { get; set; }
        public bool HasDocuments { get; set; } = false;
        public MaterialRequestState Status { get; set; } = MaterialRequestState.Open;
        public string RequesterRoleName { get; set; }  = "";
        /// <summary>
        /// Null navigation properties give null or empty strings, no priority color, HasDocuments
        /// false and an empty material list; only a null entity itself throws, at the first
        /// property read.
        /// </summary>
        public MaterialRequestContract(MaterialRequest entity)
        {
            Id = entity.Id;
            MissionId = entity.MissionId;
            Status = entity.Status;
            Comment = entity.Comment;
            RequestedBy = entity.RequestedBy;
            RequesterContact = entity.RequesterContact;
            DeliveryAddress = entity.DeliveryAddress;
            DeliveryZipCode = entity.DeliveryZipCode;
            DeliveryCity = entity.DeliveryCity;
            RequesterUserName = entity.RequesterUser?.Name;
            DateCreated = entity.DateCreated;
            DateModified = entity.DateModified;
            RequesterRoleId = entity.RequesterRoleId;
            OrganogramAreaId = entity.OrganogramAreaId;
            OrganogramArea = entity.OrganogramArea?.Name ?? "";
            PriorityId = entity.PriorityId;
            // The color enum is wrapped only when a priority is loaded; otherwise it stays null
            // and PriorityName becomes an empty string.
            PriorityColorEnum = entity.Priority != null ? new MissionPriorityColorEnumContract(entity.Priority.Color) : null;
            PriorityName = entity.Priority != null ? entity.Priority.Name : "";
            // True only for a non-null collection with at least one document.
            HasDocuments = entity.Documents != null && entity.Documents.Count > 0;
            if (entity.RequestedMaterials != null)
            {
                // Each material is converted through MaterialsRequestContract and appended to the
                // list created at declaration, so the list is empty when the entity has none.
                foreach (RequestedMaterials material in entity.RequestedMaterials)
                {
                    RequestedMaterials.Add(new MaterialsRequestContract(material));
                }
            }
            if (entity.RequesterRole != null)
            {
                // Appends to the initial empty string, so the result is just the role name.
                RequesterRoleName += entity.RequesterRole.Name;
                if (entity.DepartmentStation != null)
                {
                    // Example: role Driver and station abbreviation ST give "ST: Driver". Without
                    // a station the name stays "Driver", and without a role it stays empty even
                    // when a station exists.
                    RequesterRoleName = entity.DepartmentStation.Abbreviation + ": " + RequesterRoleName;
                }

            }
        }

        public MaterialRequestContract()
        {
        }

        /// <summary>
        /// Always assigns a fresh Id, ignoring this.Id, and stamps both dates from the current UTC
        /// time. Requester user and department station come from the arguments, not from the
        /// contract. RequestedMaterials, PriorityColorEnum and the display names are not copied
        /// here; MaterialsRequestContract.GetEntity converts single material lines.
        /// </summary>
        public MaterialRequest GetEntity(Guid userId, Guid? departmentStationId)
        {
            MaterialRequest entity = new MaterialRequest
            {
                Id = Guid.NewGuid(),
                MissionId = this.MissionId,
                DateCreated = DateTime.UtcNow,
                DateModified = DateTime.UtcNow,
                Status = Status,
                Comment = Comment,
                RequestedBy = RequestedBy,
                RequesterContact = RequesterContact,
                DeliveryAddress = DeliveryAddress,
                DeliveryZipCode = DeliveryZipCode,
                DeliveryCity = DeliveryCity,
                RequesterUserId = userId,
                DepartmentStationId = departmentStationId,
                RequesterRoleId = this.RequesterRoleId,
                OrganogramAreaId = OrganogramAreaId,
                PriorityId = PriorityId
            };
            return entity;
        }


        /// <summary>
        /// Returns at the first failure, with its message in s. It checks the mission id, then the
        /// delivery address, then each material, and then the requester role for new requests.
        /// </summary>
        public bool IsValid(out string s)
        {
            s = string.Empty;

            // Validate top-level properties
            if (MissionId == Guid.Empty)
            {
                s = "Mission ID cannot be empty.";
                return false;
            }
            if (string.IsNullOrWhiteSpace(DeliveryAddress))
            {
                s = "Delivery address cannot be empty.";
                return false;
            }
            // Validate requested materials
            string materialsError = string.Empty;
            // All stops at the first invalid material, so materialsError holds that material's
            // joined messages; an empty list passes.
            if (!RequestedMaterials.All(x => x.IsValid(out materialsError)))
            {
                s = $"Requested Material: {materialsError}";
                return false;
            }
            // A missing or empty Id marks a new request, the only case in which RequesterRoleId is
            // required; existing requests skip this check.
            if (this.Id == Guid.Empty || this.Id == null)
            {
                if (this.RequesterRoleId == Guid.Empty)
                {
                    s = "Requester requesterRoleId cannot be empty.";
                    return false;
                }

            }
            


            return true; // all validations passed
        }
    }

    /// <summary>
    /// Copies a request document's id, archive file id, name, extension and owning request id; the
    /// parameterless constructor leaves these for the caller to set.
    /// </summary>
    public class MaterialRequestDocumentContract
    {
        public MaterialRequestDocumentContract()
        {
        }
        public MaterialRequestDocumentContract(MaterialRequestDocument entity)
        {
            Id = entity.Id;
            DocumentArchiveFileId = entity.DocumentArchiveFileId;
            Name = entity.Name;
            Extension = entity.Extension;
            MaterialRequestId = entity.MaterialRequestId;
        }
        public Guid Id { get; set; }
        public Guid  DocumentArchiveFileId { get; set; }
        public string Name { get; set; }
        public string Extension { get; set; }
        public Guid MaterialRequestId { get; set; }
    }
}
