/*
 * A MediatR notification for moving a resource between organogram areas, with the previous and the
 * new area each given as a nullable Guid plus an external id.
 */
using DomainModel.Entitites;
using MediatR;

namespace DomainServices.Notifications.Grpc
{
    public class AssignResourceToOrganogramNotification : INotification
    {
        public Guid Id { get; set; }
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public string RadioCall { get; set; }
        public Guid? OldOrganogramAreaId { get; set; }
        public string OldOrganogramAreaExternalId { get; set; }
        public Guid? OrganogramAreaId { get; set; }
        public string OrganogramAreaExternalId { get; set; }
        public DateTime DateModified { get; set; }

        /// <summary>
        /// Required members must be set in the object initializer, so the notification cannot be
        /// created without its mission ids and MissionResource.
        /// </summary>
        public required Guid MissionId { get; set; }
        public required string MissionExternalId { get; set; }

        public required MissionResource MissionResource { get; set; }
    }
}
