/*
 * Holds the data for a share form: the department list, per-department share values (each flagged
 * as inherited or not), a read-only flag and an optional main department station.
 */
using DomainServices.Contracts.Administration.Roles;
using System;
using System.Collections.Generic;

namespace Contracts.DocumentArchive
{
    public class DocumentArchiveShareFormContract
    {
        public List<DepartmentsContract> Departments { get; set; }
        public List<DocumentArchiveDepartmentShareValueContract> DepartmentValues { get; set; }
        public bool IsReadOnly { get; set; }
        public Guid? MainDepartmentStationId { get; set; }
    }
}
