/*
 * Serializable export payload holding a format version, an optional user id and a list of export
 * sections.
 */
using System;
using System.Collections.Generic;
using DomainServices.Contracts.Administration.CxdfExport;

namespace DomainServices.Dto
{
	[Serializable]
	public class CxdfDto
	{
		public Guid? UserId { get; set; }
		public List<CxdfExportSection> Data { get; set; }
		public string Version { get; set; }
	}
}
