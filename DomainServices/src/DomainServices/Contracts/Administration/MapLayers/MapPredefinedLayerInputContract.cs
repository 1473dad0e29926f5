/*
 * Maps a predefined map layer between its entity and its form input, validates URL layers and
 * handles the layer password. FillFromEntity, which the entity constructor also runs, copies
 * stored fields but never the password, so a filled contract has a null Password and a false
 * PasswordChanged. GetEntity writes back onto a given or new entity without setting Id. It
 * replaces the stored password and salt only when PasswordChanged is true. Validate applies only
 * to the Url layer type.
 */
using System.ComponentModel.DataAnnotations;
using Common;
using Common.Abstrations.Interfaces.Administration.Common;
using Common.Encryption;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.MapLayers;

public class MapPredefinedLayerInputContract : IFormInputContract, IConvertableToEntity<MapPredefinedLayer>, IFillableFromEntity<MapPredefinedLayer>, IValidatableObject
{
    public Guid? Id { get; set; }
    public Guid? GroupId { get; set; }
    public string Name { get; set; }
    public DateTime? DeleteDate { get; set; }
    public string Url { get; set; }
    public string FileName { get; set; }
    public string PortalItemId { get; set; }
    public bool LoadAutomaticallyOnMap { get; set; }
    public PredefinedMapLayerTypeEnum LayerType { get; set; }
    public OfflineMapsServerFileStatusEnum? LayerProcessingStatus { get; set; }
    public string OfflineMapsServerFileName { get; set; }
    public bool? Visible { get; set; }
    public string VisibleSublayers { get; set; }
    public string ArcGISOnlineLayerType { get; set; }
    public LayerFromUrlTypeEnum? LayerFromUrlType { get; set; }
    public HydrantsLayerTypeEnum? HydrantsLayerType { get; set; }
    public GridLayerTypeEnum? GridLayerType { get; set; }
    public bool IsCockpitLayer { get; set; }
    public string UrlLayerType { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    public bool PasswordChanged { get; set; }
    public MapPredefinedLayerInputContract()
    {
    }

    public MapPredefinedLayerInputContract(MapPredefinedLayer mapPredefinedLayer)
    {
        FillFromEntity(mapPredefinedLayer);
    }

    /// <summary>
    /// Both errors can be yielded for one input: a Url layer with no URL and no LayerFromUrlType
    /// gives two results. Other layer types always pass.
    /// </summary>
    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        if (LayerType == PredefinedMapLayerTypeEnum.Url)
        {
            if (string.IsNullOrEmpty(Url))
            {
                var translation = new ValidationErrorTranslation
                {
                    TranslationKey = "MapPredefinedLayerInput_UrlMissing"
                };
                yield return new ValidationResult(translation.ToString());
            }

            if (!LayerFromUrlType.HasValue)
            {
                var translation = new ValidationErrorTranslation
                {
                    TranslationKey = "MapPredefinedLayerInput_LayerFormUrlTypeMissing"
                };
                yield return new ValidationResult(translation.ToString());
            }
        }
    }

    /// <summary>
    /// Name is the only unique value, keyed by Id, or by Guid.Empty when Id is null.
    /// </summary>
    public UniqueValueContract GetUniqueValueContract()
    {
        return new UniqueValueContract(Id ?? Guid.Empty, [
            Name
        ]);
    }

    public MapPredefinedLayer GetEntity(MapPredefinedLayer entity = null)
    {
        // Without an entity argument a new one is created. Id is never written, so a passed entity
        // keeps its own Id.
        entity ??= new MapPredefinedLayer();

        entity.Name = Name;
        entity.DeleteDate = DeleteDate;
        entity.Url = Url;
        entity.FileName = FileName;
        entity.LayerType = LayerType;
        entity.LoadAutomaticallyOnMap = LoadAutomaticallyOnMap;
        entity.PortalItemId = PortalItemId;
        entity.LayerProcessingStatus = LayerProcessingStatus;
        entity.OfflineMapsServerFileName = OfflineMapsServerFileName;
        entity.Visible = Visible;
        entity.VisibleSublayers = VisibleSublayers;
        entity.ArcGISOnlineLayerType = ArcGISOnlineLayerType;
        entity.HydrantsLayerType = HydrantsLayerType;
        entity.LayerFromUrlType = LayerFromUrlType;
        entity.IsCockpitLayer = IsCockpitLayer;
        entity.GroupId = GroupId;
        entity.GridLayerType = GridLayerType;
        entity.LayerFromUrlType = LayerFromUrlType;
        entity.IsCockpitLayer = IsCockpitLayer;
        entity.UrlLayerType = UrlLayerType;
        entity.UserName = UserName;
        // Without the flag, the stored password and salt stay as they are. This lets a contract
        // built by FillFromEntity go back through GetEntity without erasing them.
        if (PasswordChanged)
        {
            string? passwordEncrypted = null;
            string? passwordSalt = null;
            // Null, empty or whitespace input clears both password and salt to null. Otherwise the
            // encryption result supplies the cipher text and its salt. For example, Password "   "
            // with PasswordChanged true removes any stored password.
            if (!string.IsNullOrWhiteSpace(Password))
            {
                var passwordEncryptedResult = RijndaelManagedEncryption.EncryptRijndael(Password);
                passwordEncrypted = passwordEncryptedResult.EncryptedValue;
                passwordSalt = passwordEncryptedResult.Salt;
            }

            // Both fields are written together, so the salt always belongs to the stored cipher
            // text, or both are null.
            entity.Password = passwordEncrypted;
            entity.PasswordSalt = passwordSalt;
        }

        return entity;
    }

    public void FillFromEntity(MapPredefinedLayer entity)
    {
        // Password and PasswordChanged are not filled, so a form built here never carries the
        // stored password.
        Id = entity.Id;
        Name = entity.Name;
        DeleteDate = entity.DeleteDate;
        GroupId = entity.GroupId;
        Url = entity.Url;
        FileName = entity.FileName;
        LayerType = entity.LayerType;
        LoadAutomaticallyOnMap = entity.LoadAutomaticallyOnMap;
        LayerProcessingStatus = entity.LayerProcessingStatus;
        OfflineMapsServerFileName = entity.OfflineMapsServerFileName;
        Visible = entity.Visible;
        VisibleSublayers = entity.VisibleSublayers;
        ArcGISOnlineLayerType = entity.ArcGISOnlineLayerType;
        HydrantsLayerType = entity.HydrantsLayerType;
        GridLayerType = entity.GridLayerType;
        LayerFromUrlType = entity.LayerFromUrlType;
        IsCockpitLayer = entity.IsCockpitLayer;
        PortalItemId = entity.PortalItemId;
        UrlLayerType = entity.UrlLayerType;
        UserName = entity.UserName;
    }
}
