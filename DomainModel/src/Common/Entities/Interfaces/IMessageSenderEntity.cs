/*
 * Message sender shape with display text and optional ids of a role, mission resource, organogram
 * area, department station or mission; unlike the receiver, it has no e-mail or CC flags.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainModel.Common.Entities.Interfaces
{
	public interface IMessageSenderEntity
	{
		public string Text { get; set; }
		public Guid? RoleId { get; set; }
		public Guid? MissionResourceId { get; set; }
		public Guid? OrganogramAreaId { get; set; }
		public Guid? DepartmentStationId { get; set; }
        public Guid? MissionId { get; set; }

    }
}
