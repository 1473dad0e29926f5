/*
 * Message receiver shape: display text, e-mail and CC flags, and optional ids of a role, mission
 * resource, organogram area, department station or mission that the receiver refers to.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainModel.Common.Entities.Interfaces
{
	public interface IMessageReceiverEntity
	{				
		public string Text { get; set; }
		public bool IsEmail { get; set; }
		public bool IsCC { get; set; }
		public Guid? RoleId { get; set; }
		public Guid? MissionResourceId { get; set; }
		public Guid? OrganogramAreaId { get; set; }
		public Guid? DepartmentStationId { get; set; }
        public Guid? MissionId { get; set; }
    }
}
