using System.ComponentModel.DataAnnotations.Schema;
using Table = System.ComponentModel.DataAnnotations.Schema.TableAttribute;

namespace DomainModel.Entitites
{
    /// <summary>
    /// One Item in the task list on mission page
    /// </summary>
    [@Table("MissionChecklistItem")]
    public class MissionChecklistItem
    {
        /// <summary>
        /// Primary key of the checklist item.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// ChecklistId identificator
        /// </summary>
        public Guid CheckListId { get; set; }

        /// <summary>
        /// This item is part of (main) checklist
        /// </summary>
        public MissionCheckListState Checklist { get; set; }

        /// <summary>
        /// Name of the checklist
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Completion state of this single task; independent of the other items in the same
        /// checklist.
        /// </summary>
        public bool IsChecked { get; set; }
    }
}
