/*
 * FMS status report for a monitored resource, with an optional external timestamp, mission and
 * working statuses, planned arrival time and mission assignment code.
 */
using System.ComponentModel.DataAnnotations;
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.Contracts.Validators;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Resource
{
	public class ResourceFMSRestApiContract : BaseMonitoringRestApiContract
	{
		/// <summary>
		/// EnumValidator rejects any number not defined in FMSResourceStatusEnum, while null values
		/// of the optional statuses below pass it.
		/// </summary>
		[Required]
		[EnumValidator]
		public FMSResourceStatusEnum FMSStatus { get; set; }

		public DateTime? ExternalTimestamp { get; set; }

		[EnumValidator]
		public ResourceMissionStatusEnum? ResourceMissionStatusEnum { get; set; }

		[EnumValidator]
		public ResourceWorkingStatusEnum? ResourceWorkingStatusEnum { get; set; }

		public DateTime? PlannedArrivalDateTime { get; set; }

		public string MissionAssignmentCode { get; set; }
	}
}
