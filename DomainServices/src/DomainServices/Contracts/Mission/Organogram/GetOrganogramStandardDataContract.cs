/*
 * Extends the base organogram data contract with the contact data of a standard area, plus damage,
 * victim, child and symbol data. The entity constructor runs the base constructor first and then
 * copies radio call, radio channel, phone, mobile, email and mission id. Damages,
 * AggregatetChildDamages, the victim counts, ChildOrganogramAreaIds and Symbols are not set by
 * either constructor, so they stay null until assigned.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramStandardDataContract : GetOrganogramDataContract
    {
        public GetOrganogramStandardDataContract()
        {
            
        }

        public GetOrganogramStandardDataContract(OrganogramArea organogramArea) : base(organogramArea)
        {
            RadioCall = organogramArea.RadioCall;
            RadioChannel = organogramArea.RadioChannel;
            // The entity's PhoneNumber feeds Phone.
            Phone = organogramArea.PhoneNumber;
            Mobile = organogramArea.Mobile;
            Email = organogramArea.Email;
            MissionId = organogramArea.MissionId;
        }

        public string RadioCall { get; set; }
        public string RadioChannel { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }

        public List<GetOrganogramDataDamageContract> Damages { get; set; }
        public List<GetOrganogramDataDamageContract> AggregatetChildDamages { get; set; }

        public int? VictimCountDirect { get; set; }
        public int? VictimCountIncludingChildren { get; set; }

        public List<Guid> ChildOrganogramAreaIds { get; set; }
        public List<Guid> Symbols { get; set; }

        public Guid? MissionId { get; set; }
    }
}
