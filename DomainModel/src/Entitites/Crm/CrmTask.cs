using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites.General;
using DomainModel.Entitites.Messages;
using DomainModel.Interfaces;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
// (USINGS_END)


namespace DomainModel.Entitites.Crm
{
    /// <summary>
    /// Task for the command and control department.
    /// Can be connected to a message (but doesn't have to).
    /// </summary>
    [Table("CrmTask")]
    public class CrmTask : SitedEntity, IEventOrder
    {

        /// <summary>
        /// Not used. The priority of the message this task is connected to is set in the message.
        /// </summary>
        public CrmMessagePriorityEnum CrmPriority { get; set; }
        
        /// <summary>
        /// Stored separately from CrmPriority.
        /// </summary>
        public bool IsHighPriority { get; set; }
        
        /// <summary>
        /// Ordering value that is kept apart from EventOrder.
        /// </summary>
        public int CrmOrder { get; set; }
        
        /// <summary>
        /// Id of the mission this task is connected to.
        /// </summary>
        [JsonIgnore]
        [JsonForce]
        public Guid MissionId { get; set; }
        
        [JsonIgnore]
        public Mission Mission { get; set; }
        
        /// <summary>
        /// Id of the department station this task is connected to.
        /// </summary>
        [JsonIgnore]
        [JsonForce]
        public Guid? DepartmentStationId { get; set; }
        
        [JsonIgnore]
        public DepartmentStation DepartmentStation { get; set; }
        
        /// <summary>
        /// Messages connected to this task.
        /// </summary>
        [JsonIgnore]
        public ICollection<Message> Messages { get; set; }

        /// <summary>
        /// The time when the task was shown on the timeline.
        /// </summary>
        public DateTime? ReminderSent { get; set; }
        
        /// <summary>
        /// Entry on the timeline connected to this task.
        /// </summary>
        public CrmTimelineEvent CrmTimelineEvent { get; set; }
        
        /// <summary>
        /// Id of the timeline entry connected to this task.
        /// </summary>
        public Guid? CrmTimelineEventId { get; set; }

        public bool IsShownOnTimeline { get; set; }
        
        /// <summary>
        /// Backed by a plain field, which the DebuggerBrowsable attribute hides from the debugger
        /// view. Null means no order has been assigned.
        /// </summary>
        public int? EventOrder
        {
            get { return _eventOrder; }
            set { _eventOrder = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _eventOrder = null;
    }
}
