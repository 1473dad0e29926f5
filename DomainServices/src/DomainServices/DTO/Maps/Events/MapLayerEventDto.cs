using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.Events;

namespace DomainServices.Dto.Maps.Events;

/// <summary>
/// Represents internal data transfer object (DTO) for map layer event.
/// </summary>
public class MapLayerEventDto : BaseMapEventDto
{
    #region PUBLIC PROPERTIES
    /// <inheritdoc />
    public override MapEventCategory EventCategory => MapEventCategory.MapLayer;

    /// <summary>
    /// Gets client layer identifier.
    /// </summary>
    public Guid ClientId { get; }

    /// <summary>
    /// Gets map layer type.
    /// </summary>
    public MapLayerType LayerType { get; }

    /// <summary>
    /// Gets the group identifier for group layer type.
    /// </summary>
    public Guid? GroupId { get; set; }

    /// <summary>
    /// Gets or sets the WMS credentials user name.
    /// </summary>
    public string? UserName { get; set; }

    /// <summary>
    /// Gets or sets the WMS credentials password.
    /// </summary>
    public string? Password { get; set; }

    /// <summary>
    /// Gets or sets the WMS credentials password salt.
    /// </summary>
    public string? PasswordSalt { get; set; }
    #endregion
    #region CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="MapLayerEventDto"/> class.
    /// </summary>
    /// <param name="contract">The contract.</param>
    /// <exception cref="ArgumentNullException"><paramref name="contract"/> cannot be null.</exception>
    public MapLayerEventDto(MapLayerEventContract contract)
        : base(contract)
    {
        // Credentials are copied only from this contract type. All other constructors leave them
        // null.
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        ClientId = contract.ClientId;
        LayerType = contract.LayerType;
        GroupId = contract.GroupId;
        UserName = contract.UserName;
        Password = contract.Password;
        PasswordSalt = contract.PasswordSalt;
    }

    /// <summary>
    /// A resource layer has no client identifier of its own. The contract's map identifier is used
    /// as the layer's identity, with the type fixed to MapResource.
    /// </summary>
    public MapLayerEventDto(MapResourceLayerEventContract contract)
        : base(contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        ClientId = contract.MapId;
        LayerType = MapLayerType.ResourceManagementObjectLayer;
    }

    /// <summary>
    /// Group and credentials are not held on buffered rows, so they come back null after buffering.
    /// </summary>
    public MapLayerEventDto(MapLayerBufferedEvent entity)
        : base(entity)
    {
        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }

        ClientId = entity.TargetId;
        LayerType = entity.LayerType;
    }

    /// <summary>
    /// A stored event does not record the layer type, so it is always rebuilt as WMS whatever layer
    /// was first sent.
    /// </summary>
    public MapLayerEventDto(MapEvent entity)
        : base(entity)
    {
        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }

        ClientId = entity.TargetId;
        LayerType = MapLayerType.WMS;
    }
    #endregion
    #region PUBLIC METHODS
    /// <inheritdoc />
    public override BaseMapEventContract ToMapEventContract()
    {
        return
            new MapLayerEventContract
            {
                Id = Id,
                EventType = EventType,
                JsonData = JsonData,
                LayerType = LayerType,
                ClientId = ClientId,
                MapId = MapId,
                DateCreated = DateCreated,
                DateModified = DateModified,
                GroupId = GroupId,
                UserName = UserName,
                Password = Password,
                PasswordSalt = PasswordSalt
            };
    }

    /// <inheritdoc />
    public override MapEvent ToEntity()
    {
        // Only the shared fields and the client identifier are stored. Layer type, group and
        // credentials are not kept in this entity.
        return
            new MapEvent
            {
                EventType = EventType,
                JsonData = JsonData,
                MapId = MapId,
                TargetCategory = EventCategory,
                TargetId = ClientId
            };
    }

    /// <inheritdoc />
    public override string ToString()
    {
        return
            $"{nameof(Id)}: {Id}; " +
            $"{nameof(MapId)}: {MapId}; " +
            $"{nameof(EventCategory)}: {EventCategory}; " +
            $"{nameof(EventType)}: {EventType}; " +
            $"{nameof(ClientId)}: {ClientId}; " +
            $"{nameof(LayerType)}: {LayerType}" +
            $"{nameof(DateCreated)}: {DateCreated}; " +
            $"{nameof(DateModified)}: {DateModified}; ";
    }

    /// <inheritdoc />
    public override int GetEventHashCode()
    {
        unchecked
        {
            // Same mix as the element event: map, category and client identifier. Events on the
            // same layer share a hash whatever their type.
            int hashCode = -2128831035;
            hashCode = (hashCode * 16777619) ^ MapId.GetHashCode();
            hashCode = (hashCode * 16777619) ^ EventCategory.GetHashCode();
            hashCode = (hashCode * 16777619) ^ ClientId.GetHashCode();

            return hashCode;
        }
    }
    #endregion
}
