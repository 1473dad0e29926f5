/*
 * Result of editing a resource, with any dispatch-note data.
 */
using Common.Enums.EntityEnums;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.Mission.Resources
{
    public class EditResourceResultContract
    {
        public ResourceAddEditResultEnum Result { get; set; }
        public IEnumerable<DispatchNoteDataContract> DispatchNotesData { get; set; } = Enumerable.Empty<DispatchNoteDataContract>();

        /// <summary>
        /// Starts as Success with an empty dispatch-note sequence until the caller records
        /// otherwise.
        /// </summary>
        public EditResourceResultContract()
        {
            Result = ResourceAddEditResultEnum.Success;
        }
    }
}
