/*
 * A MediatR notification that copies an OrganogramArea entity into flat properties and can be
 * compared against another such copy. The constructor copies the entity field by field and derives
 * a few values. CompareTo serializes both objects to JSON and compares the text.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using MediatR;

namespace DomainServices.Notifications.Grpc
{
    public class OrganogramAreaDataChangeNotification : INotification, IComparable
    {

        public DateTime DateModified { get; set; }
        public Guid Id { get; set; }
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public Guid? MissionId { get; set; }
        public OrganogramAreaTypeEnum? Type { get; set; }
        public string StagingLeadingChannel { get; set; }
        public string SectorLeadingChannel { get; set; }
        public string PhoneNumber { get; set; }
        public string Mobile { get; set; }
        public string Fax { get; set; }
        public string SymbolLabel { get; set; }
        public string Abbreviation { get; set; }
        public string Description { get; set; }
        public string Email { get; set; }
        public string RadioCall { get; set; }
        public string RadioChannel { get; set; }
        public int ActualResourceLeader { get; set; }
        public int ActualGroupLeader { get; set; }
        public int ActualStaff { get; set; }
        public string Leader { get; set; }
        public Guid? ParentAreaId { get; set; }
        public Guid? DepartmentStationId { get; set; }
        public Guid? SymbolId { get; set; }
        public string MapAddress { get; set; }
        public string MissionExternalId { get; set; }

        public bool IsHidden { get; set; }
        public bool IsDeleted { get; set; }

        /// <summary>
        /// missionExternalId is passed in separately because it is not read from the entity.
        /// </summary>
        public OrganogramAreaDataChangeNotification(OrganogramArea entity, string missionExternalId)
        {
            Id = entity.Id;
            ExternalId = entity.ExternalId;
            Name = entity.Name;
            Type = entity.Type;
            RadioChannel = entity.RadioChannel;
            MissionId = entity.MissionId;
            StagingLeadingChannel = entity.StagingLeadingChannel;
            SectorLeadingChannel = entity.SectorLeadingChannel;
            PhoneNumber = entity.PhoneNumber;
            Mobile = entity.Mobile;
            Fax = entity.Fax;
            SymbolLabel = entity.SymbolLabel;
            Abbreviation = entity.Abbreviation;
            Description = entity.Description;
            Email = entity.Email;
            RadioCall = entity.RadioCall;
            RadioChannel = entity.RadioChannel;
            ActualResourceLeader = entity.ActualResourceLeader;
            ActualGroupLeader = entity.ActualGroupLeader;
            ActualStaff = entity.ActualStaff;
            Leader = entity.Leader;
            // The entity's ParentId is exposed under the name ParentAreaId.
            ParentAreaId = entity.ParentId;
            DepartmentStationId = entity.DepartmentStationId;
            SymbolId = entity.SymbolId;
            DateModified = entity.DateModified;
            MissionExternalId = missionExternalId;
            // Any DeleteDate value marks the area as deleted; a null DeleteDate means it is not.
            IsDeleted = entity.DeleteDate.HasValue;
            // Taken from the entity's IsHiddenExternally.
            IsHidden = entity.IsHiddenExternally;
        }



        /// <summary>
        /// Returns 1 for null or any other type. Otherwise it returns the ordinal comparison of the
        /// two JSON strings, so 0 means every serialized property matches. Before serializing, it
        /// copies this object's DateModified onto other, changing the argument in place. As a
        /// result, two copies that differ only in modification time compare as 0.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is not OrganogramAreaDataChangeNotification other)
                return 1;

            other.DateModified = DateModified;

            var json = JsonHelper.ToJson(this);
            var otherJson = JsonHelper.ToJson(other);

            //Easy way to compare.  I presected that Json converter convert object in stalbe way...
            return string.CompareOrdinal(json, otherJson);
        }
    }
}
