/*
 * Dictionary item for a district, with an optional county, the cities and addresses it contains,
 * and its distances to other districts.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Entitites;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
	[Table("District")]
	public class District : DictionaryItem
	{
		#region Relations
		public County County { get; set; }
		
		public Guid? CountyId { get; set; }

		/// <summary>
		/// A distance row names two districts, so read both this list and DistrictDistances2 to get
		/// every distance of this district.
		/// </summary>
		[InverseProperty("DistrictOne")]
		public IList<DistrictDistance> DistrictDistances { get; set; }

		[InverseProperty("DistrictTwo")]
		public IList<DistrictDistance> DistrictDistances2 { get; set; }
		

		/// <summary>
		/// Starts as an empty list, while both distance lists start as null.
		/// </summary>
		public List<City> Cities { get; set; } = new List<City>();

		public List<Address> Addresses { get; set; } = new List<Address>();

		#endregion
	}
}
