/*
 * Several landmark object ids with one new department station id applied to all of them.
 */
namespace Contracts.ObjectManagement.Share;

using System;
using System.Collections.Generic;

public class LandmarkObjectChangeDepartmentContract
{
    public IList<Guid> Ids { get; set; }
    public Guid NewDepartmentStationId { get; set; }
}
