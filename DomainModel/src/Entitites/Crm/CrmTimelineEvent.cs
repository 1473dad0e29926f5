using DomainModel.Common.Entities.Abstractions;
using DomainModel.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace DomainModel.Entitites.Crm
{
	/// <summary>
	/// Timeline entry of a mission, stored in the CrmTimelineEvent table and owning a list of
	/// tasks.
	/// </summary>
	[Table("CrmTimelineEvent")]
	public class CrmTimelineEvent : SitedEntity, IEventOrder
	{
		/// <summary>
		/// The name of the event on the timeline
		/// 
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The description of the event on the timeline
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// The start date of the event on the timeline
		/// </summary>
		public DateTime StartDate { get; set; }

		/// <summary>
		/// The end date of the event on the timeline
		/// </summary>
		public DateTime EndDate { get; set; }

		/// <summary>
		/// Navigation to the owning mission; MissionId below is the foreign key and is required,
		/// unlike the nullable creator department.
		/// </summary>
		[JsonIgnore] // Prevents infinite recursion during JSON serialization
		public Mission Mission { get; set; }
		public Guid MissionId { get; set; }

		/// <summary>
		/// The creator department id
		/// </summary>
		public Guid? CreatorDepartmentId { get; set; }

		/// <summary>
		/// Department that created the event/task
		/// </summary>
		[JsonIgnore] // Prevents infinite recursion during JSON serialization
		public DepartmentStation CreatorDepartment { get; set; }

		/// <summary>
		/// The tasks that are part of the timeline event
		/// </summary>
		[JsonIgnore] // Prevents infinite recursion during JSON serialization
		public List<CrmTask> Tasks { get; set; } = new List<CrmTask>();
		/// <summary>
		/// Starts at -1 rather than null, so a new event has an explicit order value until one is
		/// assigned.
		/// </summary>
		public int? EventOrder { get; set; } = -1;
	}
}
