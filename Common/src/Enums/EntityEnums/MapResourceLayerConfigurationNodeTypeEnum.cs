/*
 * Defines four node kinds numbered 1 to 4: a Root kind and three groupings of resources, split by
 * status and by organogram area membership.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum MapResourceLayerConfigurationNodeTypeEnum
{
    Root = 1,
    ResourcesInStatus = 2,
    NoOrganogramAreaResources = 3, 
    OrganogramAreaResources = 4
}
