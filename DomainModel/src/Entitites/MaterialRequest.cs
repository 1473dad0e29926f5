/*
 * Holds one material request for a mission. It records who asked and under which role, an optional
 * approver role and station, priority, delivery address and status. It also carries the requested
 * materials, ordered materials, history and documents that belong to it.
 */
using System;
using System.Collections.Generic;
using DomainModel.Common.Entities.Abstractions;
using Attributes;
using Enums.EntityEnums;
using Enums.PagedSort;
using Enums;

namespace DomainModel.Entitites;

public class MaterialRequest(): SitedEntity
{
    public Guid? RequesterUserId { get; set; }

    public User RequesterUser { get; set; }
    
    /// <summary>
    /// OrderableProp ties both timestamps to their MaterialRequestOrderOptions values so lists can
    /// be sorted by them.
    /// </summary>
    [OrderableProp(MaterialRequestOrderOptions.DateModified)]
    public DateTime DateModified { get; set; }
    
    [OrderableProp(MaterialRequestOrderOptions.DateCreated)]
    public DateTime DateCreated { get; set; }

    public Guid MissionId { get; set; }
    
    public Guid? PriorityId
    {
        get;
        set;
    }
    
    public MissionPriority Priority { get; set; }
    
    public string Comment { get; set; }

    /// <summary>
    /// New requests start in the Open state.
    /// </summary>
    public MaterialRequestState Status { get; set; } = MaterialRequestState.Open;

    public string RequestedBy { get; set; }

    public string RequesterContact { get; set; }

    public string DeliveryAddress { get; set; }

    public string DeliveryZipCode { get; set; }

    public string DeliveryCity { get; set; }
    
    public Guid? DepartmentStationId { get; set; }
    public DepartmentStation DepartmentStation { get; set; }

    /// <summary>
    /// RequestedMaterials, OrderedMaterials and Documents start as empty lists, but History has no
    /// initializer and is null on a new instance.
    /// </summary>
    public List<RequestedMaterials> RequestedMaterials { get; set; } = [];

    public List<OrderedMaterial> OrderedMaterials { get; set; } = [];

    public List<MaterialRequestHistory> History { get; set; }

    public List<MaterialRequestDocument> Documents { get; set; } = [];

    /// <summary>
    /// RequesterRoleId is non-nullable, so every request needs a requester role, while the approver
    /// role may stay empty.
    /// </summary>
    public Guid RequesterRoleId { get; set; }
    public Role RequesterRole { get; set; }

    public Guid? ApproverRoleId { get; set; }
    
    public Role ApproverRole { get; set; }

    /// <summary>
    /// Unlike DepartmentStationId, this id has no navigation property.
    /// </summary>
    public Guid? ApproverDepartmentStationId { get; set; }

    public Guid? OrganogramAreaId { get; set; }

    public OrganogramArea OrganogramArea { get; set; }
}
