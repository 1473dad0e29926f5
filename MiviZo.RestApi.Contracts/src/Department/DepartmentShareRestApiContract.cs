/*
 * Department share entry that adds a full-access flag to the inherited Id and ExternalId.
 */
using MiviZo.RestApi.Contracts.Base;

namespace MiviZo.RestApi.Contracts.Department;

public class DepartmentShareRestApiContract : BaseRestApiContract
{
    public bool HasFullAccess { get; set; }
}
