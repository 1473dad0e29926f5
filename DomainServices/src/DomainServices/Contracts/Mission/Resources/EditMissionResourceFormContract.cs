/*
 * Bundles the form data, the editable resource and the delete and write permissions for editing a
 * mission resource.
 */
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Resources
{
    public class EditMissionResourceFormContract
    {
        public MissionResourceFormContract FormData { get; set; }
        public EditResourceContract Resource { get; set; }

        public bool CanDelete { get; set; }
        public bool CanWrite { get; set; }
        /// <summary>
        /// Settable only from within this assembly.
        /// </summary>
        public List<NonGroupMissionResourcesContract> MissionResources { get; internal set; }
    }
}
