/*
 * Groups a target mission's command area, dispatch area, and sectors and stagings, and supports
 * tuple deconstruction.
 */
using DomainModel.Entitites;
using System.Collections.Generic;

namespace DomainServices.Dto.Templates.Organogram
{
    public class TargetMissionOrganogramsDto
    {
        public OrganogramArea CommandArea { get; set; }
        public OrganogramArea DispatchArea { get; set; }
        public IList<OrganogramArea> SectorsAndStagings { get; set; }

        public TargetMissionOrganogramsDto(OrganogramArea command, OrganogramArea dispatch, IList<OrganogramArea> sectorsAndStagings)
        {
            this.CommandArea = command;
            this.DispatchArea = dispatch;
            this.SectorsAndStagings = sectorsAndStagings;
        }

        /// <summary>
        /// Lets callers write var (command, dispatch, rest) = dto. The same references are
        /// returned, so changes made through the returned list also show in this object.
        /// </summary>
        public void Deconstruct(out OrganogramArea commandArea, out OrganogramArea dispatchArea, out IList<OrganogramArea> sectorsAndStagings)
        {
            commandArea = this.CommandArea;
            dispatchArea = this.DispatchArea;
            sectorsAndStagings = this.SectorsAndStagings;
        }
    }
}
