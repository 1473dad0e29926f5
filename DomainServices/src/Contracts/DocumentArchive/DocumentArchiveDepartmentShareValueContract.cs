/*
 * Extends a department share value with a required, init-only flag that marks the value as
 * inherited.
 */
using Contracts.Common;

namespace Contracts.DocumentArchive
{
    public class DocumentArchiveDepartmentShareValueContract : DepartmentShareValueContract
    {
        public required bool IsInherited { get; init; }
    }
}
