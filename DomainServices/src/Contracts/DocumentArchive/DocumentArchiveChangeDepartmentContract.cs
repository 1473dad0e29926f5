/*
 * Pairs a list of share entries with the department station they are to be moved to.
 */
using System;
using System.Collections.Generic;

namespace Contracts.DocumentArchive
{
    public class DocumentArchiveChangeDepartmentContract
    {
        public IList<DocumentArchiveShareContract> Ids { get; set; }
        public Guid NewDepartmentStationId { get; set; }
    }
}
