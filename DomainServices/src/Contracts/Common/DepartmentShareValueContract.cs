/*
 * Both values are required and init-only, so each must be set when the object is created.
 */
using System;

namespace Contracts.Common
{
    public class DepartmentShareValueContract
    {
        public required Guid DepartmentStationId { get; init; }
        public required bool HasFullAccess { get; init; }
    }
}
