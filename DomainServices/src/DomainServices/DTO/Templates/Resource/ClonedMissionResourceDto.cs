/*
 * Pairs the id of a source mission resource with the MissionResource entity cloned from it, both
 * supplied at construction.
 */
using DomainModel.Entitites;
using System;

namespace DomainServices.Dto.Templates.Resource
{
    public class ClonedMissionResourceDto
    {
        public Guid SourceMissionResourceId { get; set; }
        public MissionResource ClonedMissionResource { get; set; }

        public ClonedMissionResourceDto(Guid sourceMissionResourceId, MissionResource clonedMissionResource)
        {
            this.SourceMissionResourceId = sourceMissionResourceId;
            this.ClonedMissionResource = clonedMissionResource;
        }
    }
}
