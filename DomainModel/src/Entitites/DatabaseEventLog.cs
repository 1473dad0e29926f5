/*
 * Logs database events by date, code, text and deadlock graph.
 */
using DomainModel.Common.Entities.Abstractions;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
	[Table("DatabaseEventLog")]
	public class DatabaseEventLog : SitedEntity
	{
		#region Properties
		[Required]
		public DateTime EventDate { get; set; }
		
		[MaxLength(32), Required]
		public string EventCode { get; set; }
		
		[MaxLength(512)]
		public string EventText { get; set; }

		/// <summary>
		/// Stored in an xml column, so the database rejects text that is not well-formed XML.
		/// </summary>
		[Column(TypeName ="xml")]
		public string DeadlockGraph { get; set; }
		#endregion
	}
}
