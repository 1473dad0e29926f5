/*
 * A join row linking one LandmarkObjectContact to one LandmarkObjectPreventiveFP. The PreventiveFP
 * side lists these rows as LandmarkObjectContactPersonIncidents. Both keys are non-nullable Guids,
 * and the class is tagged for history logging as ContactIncidentPerson.
 */
using Common.Attributes;
using Common.Enums;
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[Table("LandmarkObjectContactIncidentPerson")]
[LoggableHistoryEntity(LoggableHistoryEntityEnum.ContactIncidentPerson)]
public class LandmarkObjectContactIncidentPerson : SitedEntity
{
	public Guid LandmarkObjectPreventiveFPId { get; set; }
	public LandmarkObjectPreventiveFP? LandmarkObjectPreventiveFP { get; set; }
	public Guid LandmarkObjectContactId { get; set; }
	public LandmarkObjectContact? LandmarkObjectContact { get; set; }
}
