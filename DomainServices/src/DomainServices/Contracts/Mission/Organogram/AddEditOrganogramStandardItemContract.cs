/*
 * Extends the organogram item contract with contact, channel and planning fields for a standard
 * area, and maps them to and from OrganogramArea. ToEntity builds a fresh entity through the base
 * ToUpdatedEntity and then sets the extra fields. The overridden ToUpdatedEntity does the same on
 * an existing entity and honours isChildDispatchUpdate. FromEntity builds a contract from an
 * entity, and ApplyLicenseLimitations can afterwards blank the radio group channels on that
 * contract.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Entitites;
using Licensing;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class AddEditOrganogramStandardItemContract: AddEditOrganogramItemContract
    {
        public string? StagingChannel { get; set; }
        public int? StagingChannelSpeedDial { get; set; }
        public string? SectorChannel { get; set; }
        public int? SectorChannelSpeedDial { get; set; }
        public string? Phone { get; set; }
        public string? Mobile { get; set; }
        public string? Fax { get; set; }
        public string? Email { get; set; }
        public PoliceOrganogramAreaContactTypeEnum? ContactType1 { get; set; }
        public PoliceOrganogramAreaContactTypeEnum? ContactType2 { get; set; }
        public string? Contact1 { get; set; }
        public string? Contact2 { get; set; }
        public string TimeAndPlace { get; set; }
        public string Resources { get; set; }
        public string MainTask { get; set; }
        /// <summary>
        /// Both flags are required members, so every object initializer, including the one in
        /// FromEntity, must set them; the false default on IsPlanned does not lift that.
        /// </summary>
        public required bool IsHiddenExternally { get; set; }
        public required bool IsPlanned { get; set; } = false;



        /// <summary>
        /// Calls base.ToUpdatedEntity explicitly rather than the override, with
        /// isChildDispatchUpdate left false. As a result Id (when present), MissionId, ParentAreaId
        /// and MissionAsOrganogramAreaId are all copied onto the new entity before the standard
        /// fields are added.
        /// </summary>
        public override OrganogramArea ToEntity()
        {
            var organogramArea = new OrganogramArea();
            organogramArea = base.ToUpdatedEntity(organogramArea);
            organogramArea.Email = Email;
            organogramArea.Fax = Fax;
            organogramArea.ContactType1 = ContactType1;
            organogramArea.ContactType2 = ContactType2;
            organogramArea.PhoneNumber = Phone;
            organogramArea.Mobile = Mobile;
            organogramArea.SectorLeadingChannel = SectorChannel;
            organogramArea.SectorLeadingChannelSpeedDial = SectorChannelSpeedDial;
            organogramArea.StagingLeadingChannel = StagingChannel;
            organogramArea.StagingLeadingChannelSpeedDial = StagingChannelSpeedDial;
            organogramArea.RadioCall = RadioCall;
            organogramArea.RadioChannel = RadioChannel;
            organogramArea.DepartmentStationId = DepartmentStationId;
            organogramArea.ExternalId = ExternalId;
            organogramArea.IsHiddenExternally = IsHiddenExternally;
            organogramArea.Contact1 = Contact1;
            organogramArea.Contact2 = Contact2;
            organogramArea.TimeAndPlace = TimeAndPlace;
            organogramArea.Resources = Resources;
            organogramArea.MainTask = MainTask;
            organogramArea.IsPlanned = IsPlanned;

            return organogramArea;
        }

        public override OrganogramArea ToUpdatedEntity(OrganogramArea organogramArea, bool isChildDispatchUpdate = false)
        {


            // The base call runs first, so for any field that both set, the assignments below win.
            organogramArea = base.ToUpdatedEntity(organogramArea, isChildDispatchUpdate);
            organogramArea.Email = Email;
            organogramArea.Fax = Fax;
            organogramArea.PhoneNumber = Phone;
            organogramArea.Mobile = Mobile;
            organogramArea.ContactType1 = ContactType1;
            organogramArea.ContactType2 = ContactType2;
            organogramArea.SectorLeadingChannel = SectorChannel;
            organogramArea.SectorLeadingChannelSpeedDial = SectorChannelSpeedDial;
            organogramArea.StagingLeadingChannel = StagingChannel;
            organogramArea.StagingLeadingChannelSpeedDial = StagingChannelSpeedDial;
            organogramArea.RadioCall = RadioCall;
            organogramArea.RadioChannel = RadioChannel;
            organogramArea.DepartmentStationId = DepartmentStationId;
            organogramArea.ExternalId = ExternalId;
            organogramArea.IsHiddenExternally = IsHiddenExternally;
            organogramArea.Contact1 = Contact1;
            organogramArea.Contact2 = Contact2;
            organogramArea.TimeAndPlace = TimeAndPlace;
            organogramArea.Resources = Resources;
            organogramArea.MainTask = MainTask;
            organogramArea.IsPlanned = IsPlanned;
            
            // Same guard as in the base: with isChildDispatchUpdate true, the entity's Id stays as
            // it was.
            if (Id.HasValue && !isChildDispatchUpdate)
            {
                organogramArea.Id = Id.Value;

            }
            organogramArea.SetMapPosition(new GeoLocation(MapLongitude, MapLatitude, MapAddress));

            return organogramArea;
        }

        /// <summary>
        /// The initializer copies the standard fields and satisfies the required members.
        /// SetPropertiersFromEntity then fills the shared fields, writing RadioCall, RadioChannel,
        /// DepartmentStationId and ExternalId again with the same entity values. Its preconditions
        /// carry over: an entity with a null Type or MissionId makes this throw.
        /// </summary>
        public static AddEditOrganogramStandardItemContract FromEntity(OrganogramArea entity)
        {
            AddEditOrganogramStandardItemContract contract = new AddEditOrganogramStandardItemContract()
            {
                IsHiddenExternally = entity.IsHiddenExternally,
                Email = entity.Email,
                Fax = entity.Fax,
                Phone = entity.PhoneNumber,
                Mobile = entity.Mobile,
                ContactType1 = entity.ContactType1,
                ContactType2 = entity.ContactType2,
                SectorChannel = entity.SectorLeadingChannel,
                SectorChannelSpeedDial = entity.SectorLeadingChannelSpeedDial,
                StagingChannel = entity.StagingLeadingChannel,
                StagingChannelSpeedDial = entity.StagingLeadingChannelSpeedDial,
                RadioCall = entity.RadioCall,
                RadioChannel = entity.RadioChannel,
                DepartmentStationId = entity.DepartmentStationId,
                ExternalId = entity.ExternalId,
                Contact1 = entity.Contact1,
                Contact2 = entity.Contact2,
                TimeAndPlace = entity.TimeAndPlace,
                Resources = entity.Resources,
                MainTask = entity.MainTask,
                IsPlanned = entity.IsPlanned,
            };

            contract.SetPropertiersFromEntity(entity);

            return contract;
        }

        /// <summary>
        /// Changes only this contract, not the entity it came from. When the license flag is false,
        /// StagingChannel and SectorChannel become empty strings, not null; their speed-dial
        /// numbers are left as they were.
        /// </summary>
        public void ApplyLicenseLimitations(LicenseFeatures licenseFeatures)
        {
            if(licenseFeatures.ShowRadioGroupsInOrganogram == false)
            {
                StagingChannel = SectorChannel = string.Empty;
            }
            
        }
    }
}
