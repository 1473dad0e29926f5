/*
 * Sited entity in ColorEntity that names a color; Name and Color are both required strings, and
 * the format of Color is not checked here.
 */
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations;

namespace DomainModel.Entitites
{
	[DomainModel.Common.SimpleEntitySync]
	[System.ComponentModel.DataAnnotations.Schema.Table("ColorEntity")]
	public class ColorEntity : SitedEntity
	{
		[Required]
		public string Name
		{
			get;
			set;
		}

		[Required]
		public string Color
		{
			get;
			set;
		}
	}
}
