/*
 * Name, IsDefault, mainReport and an optional ExcludeId for a report existence check, all held as
 * given.
 */
using System;

namespace DomainServices.Contracts.Administration.Reports
{
    public class ReportExistsInputContract
    {
        public string Name { get; set; }

        public string IsDefault { get; set; }
        public string mainReport { get; set; }
        public Guid? ExcludeId { get; set; }
    }
}
