/*
 * Data for the landmark object share form: available departments, their share values, a read-only
 * flag and an optional main department station.
 */
using System;
using System.Collections.Generic;
using Contracts.Common;
using DomainServices.Contracts.Administration.Roles;

namespace Contracts.ObjectManagement.Share;

public class LandmarkObjectShareFormContract
{
    public List<DepartmentsContract> Departments { get; set; }
    public List<DepartmentShareValueContract> DepartmentValues { get; set; }
    public bool IsReadOnly { get; set; }
    public Guid? MainDepartmentStationId { get; set; }
}
