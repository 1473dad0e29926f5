/*
 * Carries the editable fields of an organogram area and copies them in both directions between
 * itself and an OrganogramArea entity. ToUpdatedEntity writes the contract's values onto the given
 * entity and returns that same instance. SetPropertiersFromEntity fills the contract back from an
 * entity. Derived contracts supply ToEntity and may extend ToUpdatedEntity; they call this base
 * version first, so their own assignments are applied last. The isChildDispatchUpdate flag decides
 * whether Id, MissionId, ParentAreaId and MissionAsOrganogramAreaId are overwritten or kept as
 * they are on the entity.
 */
using Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Entitites;
using Enums;
using Interfaces.CommonServices;
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Mission.Organogram
{
    public abstract class AddEditOrganogramItemContract : IResolveNoneExistsDependenciesContract, IRemovePropertyValueContract
    {
        public bool IsInitialSync { get; set; } = false;
        public bool IsAddMultipleDialog { get; set; } = false;

        public Guid? Id { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? DateModified { get; set; }
        public Guid MissionId { get; set; }
        public Guid RoleId { get; set; }
        public Guid? ParentId { get; set; }

        [ResolveIfNotExists(ResolveTypeEnum.Symbol)]
        public Guid? SymbolId { get; set; }
        public string RadioCall { get; set; }
        public string RadioChannel { get; set; }
        public int? RadioChannelSpeedDial { get; set; }
        public int Type { get; set; }
        public string? Abbreviation { get; set; }
        public string Name { get; set; }
        public string Leader { get; set; }
        public string Description { get; set; }
        public double? MapLatitude { get; set; }
        public double? MapLongitude { get; set; }
        public string? MapAddress { get; set; }
        public int ActualResourceLeader { get; set; }
        public int ActualGroupLeader { get; set; }
        public int ActualStaff { get; set; }
        public int ActualScba { get; set; }

        /// <summary>
        /// MaxLength(6) is a data-annotation rule that applies only where the contract is
        /// validated; ToUpdatedEntity copies the label without checking its length.
        /// </summary>
        [MaxLength(6)]
        public string? SymbolLabel { get; set; }

        [ResolveIfNotExists(ResolveTypeEnum.Department)]
        public Guid? DepartmentStationId { get; set; }
        public Guid? LeadingResourceId { get; set; }

        [RemoveValue]
        public string? ExternalId { get; set; }
        public Guid? MissionAsOrganogramAreaId { get; set; }

        public abstract OrganogramArea ToEntity();

        public virtual OrganogramArea ToUpdatedEntity(OrganogramArea organogramArea, bool isChildDispatchUpdate = false)
        {
            // Type is cast straight to OrganogramAreaTypeEnum with no range check, so an int
            // without a named member is stored as is.
            organogramArea.Type = (OrganogramAreaTypeEnum)Type;
            organogramArea.Abbreviation = Abbreviation;
            organogramArea.ActualGroupLeader = ActualGroupLeader;
            organogramArea.ActualStaff = ActualStaff;
            organogramArea.ActualResourceLeader = ActualResourceLeader;
            organogramArea.ActualScba = ActualScba;
            organogramArea.Name = Name;
            organogramArea.Description = Description;
            organogramArea.Leader = Leader;
            organogramArea.SymbolId = SymbolId;
            organogramArea.SymbolLabel = SymbolLabel;
            organogramArea.DepartmentStationId = DepartmentStationId;
            organogramArea.RadioCall = RadioCall;
            organogramArea.RadioChannel = RadioChannel;
            organogramArea.RadioChannelSpeedDial = RadioChannelSpeedDial;

            // Id is applied only when it has a value and this is not a child dispatch update;
            // otherwise the entity keeps its current Id.
            if (Id.HasValue && !isChildDispatchUpdate)
            {
                organogramArea.Id = Id.Value;
            }

            organogramArea.DepartmentStationId = DepartmentStationId;
            // GeoLocation takes longitude before latitude here; swapping the two arguments would
            // misplace the area on the map.
            organogramArea.SetMapPosition(new GeoLocation(MapLongitude, MapLatitude, MapAddress));
            organogramArea.ExternalId = ExternalId;

            // On a child dispatch update, the mission, parent and linked mission ids on the entity
            // are kept as they are.
            if (!isChildDispatchUpdate)
            {
                organogramArea.MissionAsOrganogramAreaId = MissionAsOrganogramAreaId;
                // in child update of dispatch some properties are not set, so no need to prevent some value to be stored to database,
                // but when equal to null
                organogramArea.MissionId = MissionId;
                organogramArea.ParentAreaId = ParentId;
            }

            return organogramArea;
        }

        /// <summary>
        /// Reads an entity back into this contract, overwriting the matching properties.
        /// entity.Type and entity.MissionId must be non-null, because the cast and .Value on a null
        /// nullable throw InvalidOperationException. RoleId, LeadingResourceId, ActualScba,
        /// IsInitialSync and IsAddMultipleDialog are not set here and keep their current values.
        /// </summary>
        public void SetPropertiersFromEntity(OrganogramArea entity)
        {
            Type = (int)entity.Type!;
            MissionId = entity.MissionId!.Value;
            ParentId = entity.ParentAreaId;
            Abbreviation = entity.Abbreviation;
            ActualGroupLeader = entity.ActualGroupLeader;
            ActualStaff = entity.ActualStaff;
            ActualResourceLeader = entity.ActualResourceLeader;
            Name = entity.Name;
            Description = entity.Description;
            Leader = entity.Leader;
            SymbolId = entity.SymbolId;
            SymbolLabel = entity.SymbolLabel;

            DepartmentStationId = entity.DepartmentStationId;
            Id = entity.Id;
            DepartmentStationId = entity.DepartmentStationId;
            MapLongitude = entity.MapLongitude;
            MapLatitude = entity.MapLatitude;
            MapAddress = entity.MapAddress;
            ExternalId = entity.ExternalId;
            DateCreated = entity.DateCreated;
            DateModified = entity.DateModified;
            MissionAsOrganogramAreaId = entity.MissionAsOrganogramAreaId;
            RadioCall = entity.RadioCall;
            RadioChannel = entity.RadioChannel;
            RadioChannelSpeedDial = entity.RadioChannelSpeedDial;
            Leader = entity.Leader;

        }
    }
}
