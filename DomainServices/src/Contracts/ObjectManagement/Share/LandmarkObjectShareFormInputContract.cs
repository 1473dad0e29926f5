/*
 * Submitted share settings: landmark object ids and the share value for each department.
 */
using Contracts.Common;

namespace Contracts.ObjectManagement.Share;

public class LandmarkObjectShareFormInputContract
{
    public IList<Guid> ObjectIds { get; set; }
    public IList<DepartmentShareValueContract> DepartmentValues { get; set; }
}
