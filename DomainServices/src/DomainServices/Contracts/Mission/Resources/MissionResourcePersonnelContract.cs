/*
 * Assigns one personnel member to a mission resource with a function and extended properties;
 * PersonnelId is required and carries ResolveIfNotExists with the Personnel type.
 */
using System;
using System.Collections.Generic;
using Attributes;
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using Contracts.Administration.ExtendedProperties;
using Interfaces.CommonServices;

namespace DomainServices.Contracts.Mission.Resources;

public class MissionResourcePersonnelContract: IResolveNoneExistsDependenciesContract
{
    public Guid Id { get; set; }

    [TranslatedRequired]
    [ResolveIfNotExists(Enums.ResolveTypeEnum.Personnel)]
    public Guid PersonnelId { get; set; }
    public List<EntityExtendedPropertyContract> ExtendedProperties { get; set; }
    public PersonnelFunctionEnum Function { get; set; }
}
