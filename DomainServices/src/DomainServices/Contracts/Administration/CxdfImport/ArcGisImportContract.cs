/*
 * Bundles ArcGIS account input and default map settings for a CXDF import, with an optional Id.
 * GetUniqueValueContract keys uniqueness on the app id and user name, using Guid.Empty when Id is
 * null. ArcgisInputContract must be set before that call, as its fields are read directly.
 */
using System;
using System.Collections.Generic;
using DomainServices.Contracts.Administration.ArcGis;
using DomainServices.Contracts.Administration.DefaultMapSettings;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.CxdfImport;

public class ArcGisImportContract : IFormInputContract
{
    public ArcgisInputContract ArcgisInputContract { get; set; }
    public DefaultMapSettingsContract DefaultMapSettingsContract { get; set; }
    public Guid? Id { get; set; }

    public UniqueValueContract GetUniqueValueContract()
    {
        return new UniqueValueContract(Id ?? Guid.Empty, new List<string> { ArcgisInputContract.AppId, ArcgisInputContract.UserName });
    }
}
