/*
 * Extends the base entity contract with an optional system landmark type, which is null when no
 * type is set.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.ObjectManagement;

public class LandmarkObjectTypeContract : BaseEntityContract
{
    public SystemLandmarkObjectTypeEnum? SystemType { get; set; }
}
