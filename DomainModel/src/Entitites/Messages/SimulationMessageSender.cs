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
    /// Sender of the message which is sent during simulation.
    /// </summary>
    /// <remarks>
    /// Only one property from <see cref="RoleId"/>, <see cref="MissionResourceId"/>, and <see cref="OrganogramAreaId"/> should be filled in.
    /// If they are all null, resource can be specific person even outside the system, identified by <see cref="Text"/>.
    /// </remarks>
    [Table("SimulationMessageSender")]
    public class SimulationMessageSender : SitedEntity, IMessageSenderEntity
    {
        [JsonIgnore]
        public SimulationMessage SimulationMessage { get; set; }

        /// <summary>
        /// Required label. It is the only identity a Person sender has.
        /// </summary>
        [Required]
        public string Text { get; set; }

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
        /// These ids are stored but have no effect on the sender kind.
        /// </summary>
        [JsonIgnore]
        public Guid? DepartmentStationId { get; set; }

        [JsonIgnore]
        public Guid? MissionId { get; set; }

        [JsonIgnore]
        public DepartmentStation DepartmentStation { get; set; }

        /// <summary>
        /// Select correct message sender kind based on related identifier which is not null.
        /// If all identifiers are null, return <see cref="MessageSenderKindEnum.Text"/>.
        /// </summary>
        /// <returns> Message sender kind. </returns>
        public MessageSenderKindEnum GetMessageSenderKind()
        {
            // Department station and mission ids are not checked. A sender with only those set
            // resolves to Person.
            var checks = new List<(MessageSenderKindEnum Kind, bool IsKind)>
            {
            (MessageSenderKindEnum.Role, RoleId.HasValue),
            (MessageSenderKindEnum.MissionResource, MissionResourceId.HasValue),
            (MessageSenderKindEnum.OrganogramArea, OrganogramAreaId.HasValue),
            (MessageSenderKindEnum.Text, true)
            };

            return checks.Where(x => x.IsKind).Select(x => x.Kind).First();
        }
    }
}
