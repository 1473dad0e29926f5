using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites.General;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
// (USINGS_END)


namespace DomainModel.Entitites.Messages
{
    /// <summary>
    /// One of recipients of the message which is sent during the simulation.
    /// </summary>
    /// <remarks>
    /// Only one property from <see cref="RoleId"/>, <see cref="DepartmentStationId"/>, <see cref="MissionResourceId"/>, and <see cref="OrganogramAreaId"/> should be filled in.
    /// If they are all null, resource can be specific person even outside the system, identified by <see cref="Text"/>.
    /// </remarks>
    [Table("SimulationMessageReceiver")]
    public class SimulationMessageReceiver : SitedEntity, IMessageReceiverEntity
    {
        /// <summary>
        /// Required. It serves as the identity of a Person receiver when every id is null.
        /// </summary>
        [Required]
        public string Text { get; set; }
        public bool IsEmail { get; set; }
        public bool IsCC { get; set; }

        /// <summary>
        /// Current role of receiver.
        /// </summary>
        [JsonIgnore]
        public Guid? RoleId { get; set; }

        [JsonIgnore]
        public Role Role { get; set; }

        [JsonIgnore]
        public Guid? MissionResourceId { get; set; }

        [JsonIgnore]
        public MissionResource MissionResource { get; set; }

        [JsonIgnore]
        public Guid? OrganogramAreaId { get; set; }

        [JsonIgnore]
        public OrganogramArea OrganogramArea { get; set; }

        /// <summary>
        /// This class has no SimulationMessageId property, so the link to the message is only
        /// reachable through this navigation property.
        /// </summary>
        [JsonIgnore]
        public SimulationMessage SimulationMessage { get; set; }

        /// <summary>
        /// Current department of receiver.
        /// </summary>
        /// <remarks>
        /// It can be different to the sender's department of the orginal message when message was redirected (<see cref="RedirectEntityBase"/>). 
        /// </remarks>
        [JsonIgnore]
        public Guid? DepartmentStationId { get; set; }

        /// <summary>
        /// MissionId is not listed in the class remarks, yet it is checked here, and ahead of
        /// MissionResourceId.
        /// </summary>
        [JsonIgnore]
        public Guid? MissionId { get; set; }

        [JsonIgnore]
        public DepartmentStation DepartmentStation { get; set; }

        /// <summary>
        /// Select correct message receiver kind based on related identifier which is not null.
        /// If all identifiers are null, return <see cref="MessageReceiverKindEnum.Text"/>.
        /// </summary>
        /// <returns> Message receiver kind. </returns>
        public MessageReceiverKindEnum GetMessageReceiverKind()
        {
            // The first kind whose id is set wins, so the order here breaks ties when more than
            // one id is filled. The final Person entry is always true, so the lookup always
            // returns a value.
            var checks = new List<(MessageReceiverKindEnum Kind, bool IsKind)>
            {
                (MessageReceiverKindEnum.Role, RoleId.HasValue),
                (MessageReceiverKindEnum.Department, DepartmentStationId.HasValue),
                (MessageReceiverKindEnum.Mission, MissionId.HasValue),
                (MessageReceiverKindEnum.MissionResource, MissionResourceId.HasValue),
                (MessageReceiverKindEnum.OrganogramArea, OrganogramAreaId.HasValue),
                (MessageReceiverKindEnum.Text, true)
            };

            return checks.Where(x => x.IsKind).Select(x => x.Kind).First();
        }
    }
}
