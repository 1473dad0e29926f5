using DomainModel.Common.Entities.Interfaces;

namespace DomainServices.Dto.Messages.Process;

/// <summary>
/// Represents contract for message sender.
/// </summary>
public class MessageSenderDto
{
    #region PUBLIC PROPERTIES
    /// <summary>
    /// Gets or sets role identifier.
    /// </summary>
    public Guid? RoleId { get; set; }

    /// <summary>
    /// Gets or sets mission resource identifier.
    /// </summary>
    public Guid? MissionResourceId { get; set; }

    /// <summary>
    /// Gets or sets organogram area identifier.
    /// </summary>
    public Guid? OrganogramAreaId { get; set; }

    /// <summary>
    /// Gets or sets department identifier.
    /// </summary>
    public Guid? DepartmentId { get; set; }

    /// <summary>
    /// Gets or sets the message sender text.
    /// </summary>
    public string? Text { get; set; }

    /// <summary>
    /// Gets or sets mission identifier.
    /// </summary>
    public Guid? MissionId { get; set; }
    #endregion
    #region PUBLIC METHODS
    /// <summary>
    /// Converts message sender DTO to entity.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <returns>The converted entity.</returns>
    public TEntity ToEntity<TEntity>()
        where TEntity : class, IMessageSenderEntity, new()
    {
        // Checks run in a fixed order, so the first set identifier wins: role, then organogram
        // area, then mission resource. A sender with both a role and a resource is stored by role
        // only.
        if (RoleId.HasValue)
        {
            return new TEntity
            {
                RoleId = RoleId,

                DepartmentStationId = DepartmentId,
                Text = Text,
                MissionId = MissionId
            };
        }

        // Department is dropped on this branch, even when it is set.
        if (OrganogramAreaId.HasValue)
        {
            return new TEntity
            {
                OrganogramAreaId = OrganogramAreaId,
                Text = Text,
                MissionId = MissionId
            };
        }

        if (MissionResourceId.HasValue)
        {
            return new TEntity
            {
                MissionResourceId = MissionResourceId,
                Text = Text,
                MissionId = MissionId
            };
        }

        // A text-only sender keeps its department. Whitespace-only text counts as empty.
        if (!string.IsNullOrWhiteSpace(Text))
        {
            return new TEntity
            {
                Text = Text,
                MissionId = MissionId,
                DepartmentStationId = DepartmentId
            };
        }

        // With no identifiers and blank text, the entity has every field at its default, so the
        // mission identifier is lost too.
        return new TEntity();
    }
    #endregion
}
