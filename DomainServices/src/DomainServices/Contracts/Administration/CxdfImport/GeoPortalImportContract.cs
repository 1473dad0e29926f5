/*
 * Wraps GeoPortal account input for a CXDF import with an optional Id; uniqueness rests on the
 * user name alone, with Guid.Empty when Id is null, and GeoPortalInputContract must be set first.
 */
using System;
using System.Collections.Generic;
using DomainServices.Contracts.Administration.GeoPortal;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.CxdfImport;

public class GeoPortalImportContract : IFormInputContract
{
    public GeoPortalInputContract GeoPortalInputContract { get; set; }
    public Guid? Id { get; set; }

    public UniqueValueContract GetUniqueValueContract()
    {
        return new UniqueValueContract(Id ?? Guid.Empty, new List<string> { GeoPortalInputContract.UserName });
    }
}
