/*
 * Resource type definition: a required type name and service type, an optional description and
 * symbol, and leader and staff counts.
 */
using System.ComponentModel.DataAnnotations;
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Validators;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Resource
{
	public class ResourceTypeRestApiContract : BaseRestApiContract
	{
		[Required]
		public string Type { get; set; }

		[Required]
		[EnumValidator]
		public RestApiResourceServicesEnum ServiceType { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// The counts have no range check, so validation lets any int through, including negatives.
		/// </summary>
		public int ResourceLeaderCount { get; set; }
		public int GroupLeaderCount { get; set; }
		public int StaffCount { get; set; }
		public Guid? SymbolId { get; set; }		

	}
}
