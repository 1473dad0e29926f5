/*
 * Static helpers that turn enum values from the mission, resource, victim and simulation-message
 * domains into related data. Many extension methods share one pattern: they find the enum member's
 * field by the name that ToString gives, read a custom attribute from it, and return one of its
 * properties, or null if the attribute is missing. Other helpers hold fixed state lists, build
 * display labels, combine flag values, sort by a fixed order and sort ages into bands. None of
 * them keep mutable state between calls; the static arrays are fixed sets that the other methods
 * look up.
 */
using Attributes;
using Common.Attributes;
using Common.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Common.Enums.EntityEnums
{
    public static class MissionStateEnumHelper
    {
        /// <summary>
        /// Takes an object rather than a typed enum, so it works with any enum type. It is true
        /// only if the named field carries at least one MissionState attribute, and inherited
        /// attributes are not searched. A null enumObj fails at GetType. If ToString names no
        /// field, as for an undefined numeric value, fi is null and the method returns false.
        /// </summary>
        public static bool GetIsMissionState(object enumObj)
        {
            var fi = enumObj.GetType().GetField(enumObj.ToString());

            var isMissionStateAttributes = fi?.GetCustomAttributes<MissionState>(false);
            if (isMissionStateAttributes is null || !isMissionStateAttributes.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same lookup as GetIsMissionState, but it checks for the MultiMissionState attribute, so
        /// a value can be flagged by either attribute, both or neither.
        /// </summary>
        public static bool GetIsMultiMissionState(object enumObj)
        {
            var fi = enumObj.GetType().GetField(enumObj.ToString());

            var isMissionStateAttributes = fi?.GetCustomAttributes<MultiMissionState>(false);
            if (isMissionStateAttributes is null || !isMissionStateAttributes.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Nine states that count as active. With the three in InactiveMissionStates they make up
        /// the same twelve states as AllMissionStatesMultiMissionList.
        /// </summary>
        public static readonly MissionStateEnum[] ActiveMissionStates =
            {
                MissionStateEnum.Active,
                MissionStateEnum.Alarmed,
                MissionStateEnum.Dispatched,
                MissionStateEnum.Planned,
                MissionStateEnum.Inspected,
                MissionStateEnum.Shared,
                MissionStateEnum.Accepted,
                MissionStateEnum.InProgress,
                MissionStateEnum.ReadyToClose
            };

        /// <summary>
        /// GetMissionStateLabel uses this set to decide when a mission not otherwise locked shows
        /// as Inactive.
        /// </summary>
        public static readonly MissionStateEnum[] InactiveMissionStates =
            {
                MissionStateEnum.Finished,
                MissionStateEnum.Declined,
                MissionStateEnum.Cancelled
            };

        /// <summary>
        /// Holds the same twelve states as the active and inactive lists combined, in a different
        /// order.
        /// </summary>
        public static readonly MissionStateEnum[] AllMissionStatesMultiMissionList =
            {
                MissionStateEnum.Active,
                MissionStateEnum.Accepted,
                MissionStateEnum.Declined,
                MissionStateEnum.Shared,
                MissionStateEnum.Inspected,
                MissionStateEnum.Dispatched,
                MissionStateEnum.Alarmed,
                MissionStateEnum.InProgress,
                MissionStateEnum.Finished,
                MissionStateEnum.Cancelled,
                MissionStateEnum.Planned,
                MissionStateEnum.ReadyToClose
            };

        public static readonly MissionStateEnum[] ElsMissionStates =
            {
                MissionStateEnum.Active,
                MissionStateEnum.Accepted,
                MissionStateEnum.Declined
            };
    }
}
namespace Common.Enums.EntityEnums
{
    public static class MissionStateLabelHelper
    {
        /// <summary>
        /// Builds a new list on each call, so callers may change it. Active and Inactive are always
        /// there, and Deleted is added last only for an admin.
        /// </summary>
        public static List<EnumContract<MissionStateLabelEnum>> GetMissionStates(bool isCurrentUserAdmin)
        {
            var retVal = new List<EnumContract<MissionStateLabelEnum>>();
            retVal.Add(new EnumContract<MissionStateLabelEnum>(MissionStateLabelEnum.Active));
            retVal.Add(new EnumContract<MissionStateLabelEnum>(MissionStateLabelEnum.Inactive));
            if (isCurrentUserAdmin) retVal.Add(new EnumContract<MissionStateLabelEnum>(MissionStateLabelEnum.Deleted));

            return retVal;
        }
        /// <summary>
        /// Like GetMissionStates, with ElsTakenOver placed between Active and Inactive, giving
        /// three entries for non-admins and four for admins.
        /// </summary>
        public static List<EnumContract<MissionStateLabelEnum>> GetElsStates(bool isAdmin)
        {
            var retVal = new List<EnumContract<MissionStateLabelEnum>>();
            retVal.Add(new EnumContract<MissionStateLabelEnum>(MissionStateLabelEnum.Active));
            retVal.Add(new EnumContract<MissionStateLabelEnum>(MissionStateLabelEnum.ElsTakenOver));
            retVal.Add(new EnumContract<MissionStateLabelEnum>(MissionStateLabelEnum.Inactive));
            if (isAdmin) retVal.Add(new EnumContract<MissionStateLabelEnum>(MissionStateLabelEnum.Deleted));

            return retVal;
        }

        /// <summary>
        /// The checks run in priority order, so a deleted mission shows as Deleted even when it is
        /// also locked or taken over. Example: not deleted, not locked, state Finished, ELS taken
        /// over gives Inactive, because the inactive check comes before the takeover check.
        /// </summary>
        public static MissionStateLabelEnum GetMissionStateLabel(bool isElsTakenover, bool isDeleted, bool isLocked, MissionStateEnum state)
        {
            if (isDeleted)
            {
                return MissionStateLabelEnum.Deleted;
            }
            else if (isLocked || MissionStateEnumHelper.InactiveMissionStates.Contains(state))
            {
                return MissionStateLabelEnum.Inactive;
            }
            else if (isElsTakenover)
            {
                return MissionStateLabelEnum.ElsTakenOver;
            }
            else return MissionStateLabelEnum.Active;
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class MissionTypeEnumHelper
    {
        /// <summary>
        /// Builds a new array on each call, so a caller that changes it does not affect other
        /// calls.
        /// </summary>
        public static MissionTypeEnum[] GetMissionTypesForFilter()
        {
            // by default exclude specific training mission
            return new MissionTypeEnum[] {
                    MissionTypeEnum.Standard,
                    MissionTypeEnum.EMS,
                    MissionTypeEnum.Fire,
                    MissionTypeEnum.Technical,
                    MissionTypeEnum.Hazmat,
                    MissionTypeEnum.Other,
                    MissionTypeEnum.Training
                };
        }
        /// <summary>
        /// Returns the same seven types as GetMissionTypesForFilter, as a separate new array.
        /// </summary>
        public static MissionTypeEnum[] GetMissionTypesForMultiMission()
        {
            // by default exclude specific training mission
            return new MissionTypeEnum[] {
                    MissionTypeEnum.Standard,
                    MissionTypeEnum.EMS,
                    MissionTypeEnum.Fire,
                    MissionTypeEnum.Technical,
                    MissionTypeEnum.Hazmat,
                    MissionTypeEnum.Other,
                    MissionTypeEnum.Training
                };
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class RadioChannelTypeEnumHelper
    {
        /// <summary>
        /// Returns a new list with the three channel types in a fixed order.
        /// </summary>
        public static List<RadioChannelTypeEnum> GetRadioChannelTypes()
        {
            return new List<RadioChannelTypeEnum>()
            {
                RadioChannelTypeEnum.DMO,
                RadioChannelTypeEnum.TMO,
                RadioChannelTypeEnum.TMOA,
            };
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class ResourceAvailableStateEnumExtensions
    {
        /// <summary>
        /// The value must be a named member of the enum, because the field is found by its ToString
        /// name. Single expects at most one ImageAttribute on the field, and more than one would
        /// throw. The result is the attribute's CssClassName, or null when the member has none.
        /// </summary>
        public static string GetImagePath(this ResourceAvailableStateEnum resourceStagingState)
        {
            var fi = resourceStagingState.GetType().GetField(resourceStagingState.ToString());

            var imageAttributes = (ImageAttribute[])fi.GetCustomAttributes(typeof(ImageAttribute), false);

            if (imageAttributes.Any())
            {
                var imageAttribute = imageAttributes.Single();
                return imageAttribute.CssClassName;
            }

            return null;
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class ResourceBaseEnumExtensions
    {
        /// <summary>
        /// Same attribute lookup as the other GetImagePath extensions, applied to ResourceBaseEnum;
        /// it returns CssClassName or null.
        /// </summary>
        public static string GetImagePath(this ResourceBaseEnum resourceRealizationsStatusEnum)
        {
            var fi = resourceRealizationsStatusEnum.GetType().GetField(resourceRealizationsStatusEnum.ToString());

            var imageAttributes = (ImageAttribute[])fi.GetCustomAttributes(typeof(ImageAttribute), false);

            if (imageAttributes.Any())
            {
                var imageAttribute = imageAttributes.Single();
                return imageAttribute.CssClassName;
            }

            return null;
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class ResourceMissionStateEnumExtensions
    {
        /// <summary>
        /// Same ImageAttribute lookup, for ResourceMissionStateEnum values.
        /// </summary>
        public static string GetImagePath(this ResourceMissionStateEnum resourceStagingState)
        {
            var fi = resourceStagingState.GetType().GetField(resourceStagingState.ToString());

            var imageAttributes = (ImageAttribute[])fi.GetCustomAttributes(typeof(ImageAttribute), false);

            if (imageAttributes.Any())
            {
                var imageAttribute = imageAttributes.Single();
                return imageAttribute.CssClassName;
            }

            return null;
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class ResourceRealizationsStatusEnumExtensions
    {
        /// <summary>
        /// Same ImageAttribute lookup, for ResourceRealizationsStatusEnum values.
        /// </summary>
        public static string GetImagePath(this ResourceRealizationsStatusEnum resourceRealizationsStatusEnum)
        {
            var fi = resourceRealizationsStatusEnum.GetType().GetField(resourceRealizationsStatusEnum.ToString());

            var imageAttributes = (ImageAttribute[])fi.GetCustomAttributes(typeof(ImageAttribute), false);

            if (imageAttributes.Any())
            {
                var imageAttribute = imageAttributes.Single();
                return imageAttribute.CssClassName;
            }

            return null;
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class ResourceServicesEnumHelper
    {
        /// <summary>
        /// Sets the sort rank used by GetOrderedResourceServices: a service's rank is its index
        /// here, so All sorts first and Other last.
        /// </summary>
        private static ResourceServicesEnum[] orderedResourceServices = new ResourceServicesEnum[]
        {
            ResourceServicesEnum.All,
            ResourceServicesEnum.Fire,
            ResourceServicesEnum.EMS,
            ResourceServicesEnum.Police,
            ResourceServicesEnum.Usar,
            ResourceServicesEnum.Army,
            ResourceServicesEnum.Other
        };
        /// <summary>
        /// Pairs each input value with its index in orderedResourceServices and sorts by that
        /// index. Values not in the list get -1 from Array.IndexOf, so they come first. OrderBy is
        /// stable, so duplicates and values of equal rank keep their input order. Example: {Other,
        /// Fire, All} has ranks 6, 1, 0 and becomes {All, Fire, Other}.
        /// </summary>
        public static ResourceServicesEnum[] GetOrderedResourceServices(IEnumerable<ResourceServicesEnum> resourceServices)
        {
            return resourceServices.Select(resourceService => new { ResourceService = resourceService, Order = Array.IndexOf(orderedResourceServices, resourceService) })
                .OrderBy(r => r.Order).Select(r => r.ResourceService).ToArray();
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class ResourceStagingStateEnumExtensions
    {
        /// <summary>
        /// Same ImageAttribute lookup, for ResourceStagingStateEnum values.
        /// </summary>
        public static string GetImagePath(this ResourceStagingStateEnum resourceStagingState)
        {
            var fi = resourceStagingState.GetType().GetField(resourceStagingState.ToString());

            var imageAttributes = (ImageAttribute[])fi.GetCustomAttributes(typeof(ImageAttribute), false);

            if (imageAttributes.Any())
            {
                var imageAttribute = imageAttributes.Single();
                return imageAttribute.CssClassName;
            }

            return null;
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class SimulationMessageStatusEnumHelper
    {
        /// <summary>
        /// The checks run in priority order: a joker always wins, then an explicit status, then the
        /// state of the sent message, and only a message never sent falls back to NotUsed or
        /// NotSent, so hasPriority matters only in that last case.
        /// </summary>
        public static SimulationMessageStatusEnum Get(bool isJoker, bool hasPriority, SimulationMessageStatusEnum? status, MessageStatusEnum? statusOfSentMessage, MessageViewStatusEnum? viewStatusOfSentMessage)
        {
            if (isJoker)
            {
                return SimulationMessageStatusEnum.Joker;
            }

            if (status != null)
            {
                return status.Value;
            }

            if (statusOfSentMessage != null)
            {
                // The sent message's own status takes precedence over its view status. NotUsed
                // maps to SentAndOpen. Any other value falls through to the view status:
                // ViewedByReceiver gives SentAndOpen, and anything else, including null, gives
                // SentAndNotViewed.
                return statusOfSentMessage switch
                {
                    MessageStatusEnum.InProcess => SimulationMessageStatusEnum.SentAndInProgress,
                    MessageStatusEnum.Completed => SimulationMessageStatusEnum.SentAndCompleted,
                    MessageStatusEnum.NotUsed => SimulationMessageStatusEnum.SentAndOpen,
                    _ =>
                        viewStatusOfSentMessage == MessageViewStatusEnum.ViewedByReceiver
                        ? SimulationMessageStatusEnum.SentAndOpen
                        : SimulationMessageStatusEnum.SentAndNotViewed
                };
            }

            // Reached only when the message is not a joker, has no explicit status and has no
            // sent-message status.
            return hasPriority ? SimulationMessageStatusEnum.NotSent : SimulationMessageStatusEnum.NotUsed;
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class SymbolCategoryEnumHelper
    {
        /// <summary>
        /// Returns a new list of the nine categories in a fixed order.
        /// </summary>
        public static List<SymbolCategoryEnum> GetResourceServicesCategories()
        {
            return new List<SymbolCategoryEnum>()
            {
                SymbolCategoryEnum.Fire,
                SymbolCategoryEnum.USAR,
                SymbolCategoryEnum.EMS,
                SymbolCategoryEnum.Police,
                SymbolCategoryEnum.Army,
                SymbolCategoryEnum.Other,
                SymbolCategoryEnum.Active,
                SymbolCategoryEnum.CBuilding,
                SymbolCategoryEnum.Resources
            };
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class SynchronizationRoleEnumHelper
    {
        /// <summary>
        /// The two roles that count as setting global numbers. Every other role makes
        /// IsGlobalNumberSetter return false.
        /// </summary>
        private static SynchronizationRoleEnum[] SynchronizationRoleEnumsForGlobalNumberSetter =
            new SynchronizationRoleEnum[] { SynchronizationRoleEnum.Master, SynchronizationRoleEnum.NoSynchronization };
        public static bool IsGlobalNumberSetter(SynchronizationRoleEnum synchronizationRole)
        {
            return SynchronizationRoleEnumsForGlobalNumberSetter.Contains(synchronizationRole);
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class TabsEnumExtensions
    {
        /// <summary>
        /// Same ImageAttribute lookup as the other GetImagePath extensions, for tabs.
        /// </summary>
        public static string GetImagePath(this TabsEnum resourceRealizationsStatusEnum)
        {
            var fi = resourceRealizationsStatusEnum.GetType().GetField(resourceRealizationsStatusEnum.ToString());

            var imageAttributes = (ImageAttribute[])fi.GetCustomAttributes(typeof(ImageAttribute), false);

            if (imageAttributes.Any())
            {
                var imageAttribute = imageAttributes.Single();
                return imageAttribute.CssClassName;
            }

            return null;
        }

        /// <summary>
        /// Follows the same pattern as GetImagePath but reads HeadAttribute and returns HeadPath. A
        /// tab can have an image without a head path, or the reverse, and either call then returns
        /// null.
        /// </summary>
        public static string GetHeadPath(this TabsEnum resourceRealizationsStatusEnum)
        {
            var fi = resourceRealizationsStatusEnum.GetType().GetField(resourceRealizationsStatusEnum.ToString());

            var headAttributes = (HeadAttribute[])fi.GetCustomAttributes(typeof(HeadAttribute), false);

            if (headAttributes.Any())
            {
                var headAttribute = headAttributes.Single();
                return headAttribute.HeadPath;
            }

            return null;
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class TacticalResourceEnumExtensions
    {
        /// <summary>
        /// Same ImageAttribute lookup, for TacticalResourceEnum values.
        /// </summary>
        public static string GetImagePath(this TacticalResourceEnum resourceRealizationsStatusEnum)
        {
            var fi = resourceRealizationsStatusEnum.GetType().GetField(resourceRealizationsStatusEnum.ToString());

            var imageAttributes = (ImageAttribute[])fi.GetCustomAttributes(typeof(ImageAttribute), false);

            if (imageAttributes.Any())
            {
                var imageAttribute = imageAttributes.Single();
                return imageAttribute.CssClassName;
            }

            return null;
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class ToolsMenuEnumExtensions
    {
        /// <summary>
        /// Same ImageAttribute lookup, for ToolsMenuEnum values.
        /// </summary>
        public static string GetImagePath(this ToolsMenuEnum resourcesRealizationsStatusEnum)
        {
            var fi = resourcesRealizationsStatusEnum.GetType().GetField(resourcesRealizationsStatusEnum.ToString());

            var imageAttributes = (ImageAttribute[])fi.GetCustomAttributes(typeof(ImageAttribute), false);

            if (imageAttributes.Any())
            {
                var imageAttribute = imageAttributes.Single();
                return imageAttribute.CssClassName;
            }

            return null;
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class VictimDangerEnumHelper
    {
        /// <summary>
        /// Treats VictimDangerEnum as bit flags and ORs in one flag per true argument, so dangers
        /// add up instead of replacing each other. All four false gives None. Biological
        /// contamination plus burn gives Bio | Burn.
        /// </summary>
        public static VictimDangerEnum GetVictimDangerEnum(bool contaminationBio, bool contaminationRadiation, bool chemicalContamination, bool burn)
        {
            var result = VictimDangerEnum.None;
            if (contaminationBio)
            {
                result |= VictimDangerEnum.Bio;
            }
            if (contaminationRadiation)
            {
                result |= VictimDangerEnum.Radiation;
            }
            if (chemicalContamination)
            {
                result |= VictimDangerEnum.Chem;
            }
            if (burn)
            {
                result |= VictimDangerEnum.Burn;
            }
            return result;
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class VictimGenderEnumHelper
    {
        /// <summary>
        /// Any gender other than Female or Male maps to the matching unknown variant, for children
        /// and adults alike.
        /// </summary>
        public static VictimGenderEnum GetVictimGenderEnum(GenderEnum gender, bool isChild)
        {
            if (isChild)
            {
                return gender switch
                {
                    GenderEnum.Female => VictimGenderEnum.FemaleChild,
                    GenderEnum.Male => VictimGenderEnum.MaleChild,
                    _ => VictimGenderEnum.UnknownChild,
                };
            }
            else
            {
                return gender switch
                {
                    GenderEnum.Female => VictimGenderEnum.Female,
                    GenderEnum.Male => VictimGenderEnum.Male,
                    _ => VictimGenderEnum.Unknown,
                };
            }
        }

        /// <summary>
        /// A null age returns false. Infant is not counted as a child here, and only Toddler,
        /// Schoolchild and Youth are.
        /// </summary>
        public static bool GetIsChild(VictimAgeEnum? victimAgeEnum)
        {
            if (victimAgeEnum is VictimAgeEnum.Toddler
                    or VictimAgeEnum.Schoolchild
                    or VictimAgeEnum.Youth)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reverses GetVictimGenderEnum by dropping the child distinction. Unknown, UnknownChild
        /// and any other value all give GenderEnum.Unknown.
        /// </summary>
        public static GenderEnum GetGender(VictimGenderEnum victimGenderEnum)
        {
            switch (victimGenderEnum)
            {
                case VictimGenderEnum.Male:
                case VictimGenderEnum.MaleChild:
                    return GenderEnum.Male;

                case VictimGenderEnum.Female:
                case VictimGenderEnum.FemaleChild:
                    return GenderEnum.Female;

                default:
                    return GenderEnum.Unknown;
            }
        }

        /// <summary>
        /// The arms are tested from top to bottom, so each upper bound is exclusive. Examples: 0
        /// gives Infant, 3 Toddler, 4 and 12 Schoolchild, 13 and 17 Youth, 18 and 64 Adult, 65 and
        /// above Senior. Any negative age gives Unknown.
        /// </summary>
        public static VictimAgeEnum GetVictimAgeEnumFromAge(int age)
        {
            return age switch
            {
                < 0 => VictimAgeEnum.Unknown,
                < 1 => VictimAgeEnum.Infant,
                < 4 => VictimAgeEnum.Toddler,
                < 13 => VictimAgeEnum.Schoolchild,
                < 18 => VictimAgeEnum.Youth,
                < 65 => VictimAgeEnum.Adult,
                _ => VictimAgeEnum.Senior,
            };
        }

        /// <summary>
        /// Infant and Senior ignore gender. The three child bands share one gender split, and Adult
        /// has its own. Null is returned for an Unknown or otherwise unmatched age, and for a child
        /// or adult whose gender is neither Female nor Male, because the inner switch then reaches
        /// break.
        /// </summary>
        public static VictimGenderAgeEnum? GetVictimAgeEnumFromVictimAgeEnumAndGenderEnum(VictimAgeEnum victimAgeEnum, GenderEnum genderEnum)
        {
            switch (victimAgeEnum)
            {
                case VictimAgeEnum.Infant:
                    return VictimGenderAgeEnum.Infant;

                case VictimAgeEnum.Toddler:
                case VictimAgeEnum.Schoolchild:
                case VictimAgeEnum.Youth:
                    switch (genderEnum)
                    {
                        case GenderEnum.Female:
                            return VictimGenderAgeEnum.ChildFemale;

                        case GenderEnum.Male:
                            return VictimGenderAgeEnum.ChildMale;
                    }
                    break;

                case VictimAgeEnum.Adult:
                    switch (genderEnum)
                    {
                        case GenderEnum.Female:
                            return VictimGenderAgeEnum.AdultFemale;

                        case GenderEnum.Male:
                            return VictimGenderAgeEnum.AdultMale;
                    }
                    break;

                case VictimAgeEnum.Senior:
                    return VictimGenderAgeEnum.Senior;
            }

            return null;
        }
    }
}
namespace Common.Enums.EntityEnums
{
    public static class VictimLocationEnumExtensions
    {
        /// <summary>
        /// Reads the standard System.ComponentModel DescriptionAttribute from the member's field.
        /// It gives the description text when the attribute is present, and null when the member
        /// has no such attribute. Callers should not treat null and empty as the same result.
        /// </summary>
        public static string GetDescription(this TimelineLocationSymbolEnum victimTriageEnum)
        {
            var fi = victimTriageEnum.GetType().GetField(victimTriageEnum.ToString());

            var victimLocationEnumExtensions = (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

            if (victimLocationEnumExtensions.Any())
            {
                // Single expects at most one DescriptionAttribute on the field, and more than one
                // would throw.
                var desc = victimLocationEnumExtensions.Single();
                return desc != null ? desc.Description : string.Empty;
            }

            return null;
        }
    }
}
