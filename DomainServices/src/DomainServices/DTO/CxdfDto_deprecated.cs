/*
 * Older tuple-based export shape, which Convert turns into a CxdfDto. It casts each tuple's enums
 * by numeric value into section categories and export items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using DomainServices.Contracts.Administration.CxdfExport;

namespace DomainServices.Dto
{
	[Serializable]
	public class CxdfDto_deprecated
	{
		public List<Tuple<Import1Enum, List<Tuple<Import2Enum, List<string>>>>> Data { get; set; }
		public string Version { get; set; }
		/// <summary>
		/// LINQ throws on a null Data. UserId is left null in the result.
		/// </summary>
		public CxdfDto Convert()
		{
			var data = Data.Select(item =>
				new CxdfExportSection((AdminCategoryEnum)item.Item1,
					item.Item2.Select(detail => new CxdfExportDetail((ExportItemEnum)detail.Item1, detail.Item2)).ToList()))
						.ToList();

			return new CxdfDto()
			{
				Version = Version,
				Data = data,
			};
		}
	}
}
