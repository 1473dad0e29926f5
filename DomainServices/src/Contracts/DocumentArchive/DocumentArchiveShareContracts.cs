/*
 * Share request listing archive entries, each an id with an IsDirectory flag, together with
 * per-department share values.
 */
using Contracts.Common;
using System;
using System.Collections.Generic;

namespace Contracts.DocumentArchive
{
    public class DocumentArchiveShareFormInputContract
    {
        public IList<DocumentArchiveShareContract> ObjectIds { get; set; } = null!;
        public IList<DocumentArchiveDepartmentShareValueContract> DepartmentValues { get; set; } = null!;
    }

    public class DocumentArchiveShareContract
    {
        public Guid Id { get; set; }
        public bool IsDirectory { get; set; }
    }
}
