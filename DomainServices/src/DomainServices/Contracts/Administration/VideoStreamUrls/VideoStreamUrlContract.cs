using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.VideoStreamUrls;

/// <summary>
/// Kontrakt pro administraci videostreamů ernetem
/// </summary>
public class VideoStreamUrlContract : IFormInputContract, IConvertableToEntity<VideoStreamUrl>, IFillableFromEntity<VideoStreamUrl>
{
    /// <summary>
    /// Id entity
    /// </summary>
    public Guid? Id { get; set; }

    /// <summary>
    /// Název videa
    /// </summary>
    public string Name { get; set; } = null!;

    /// <summary>
    /// Url odkazující na stream
    /// </summary>
    public string Url { get; set; } = null!;

    /// <summary>
    /// Externí id pokud to je z youtube
    /// </summary>
    public string? ExternalId { get; set; }

    /// <summary>
    /// Zda lze přepínat kameru
    /// </summary>
    public bool CanSwitchCamera { get; set; }

    /// <summary>
    /// Parameterless constructor for deserialisation and form binding.
    /// </summary>
    public VideoStreamUrlContract()
    {
    }

    /// <summary>
    /// Fills the contract from an existing stream entity, including its Id.
    /// </summary>
    public VideoStreamUrlContract(VideoStreamUrl videoStreamUrl)
    {
        this.FillFromEntity(videoStreamUrl);
    }

    /// <inheritdoc />
    public UniqueValueContract GetUniqueValueContract()
    {
        // Uniqueness uses only Guid.Empty and no values, so no stream name or url is checked for
        // duplicates.
        return new UniqueValueContract(Guid.Empty);
    }

    /// <summary>
    /// Updates the given entity or creates a new one; Id is never copied, so a new entity keeps its
    /// own default id.
    /// </summary>
    public VideoStreamUrl GetEntity(VideoStreamUrl? entity = null)
    {
        if (entity == null)
        {
            entity = new VideoStreamUrl();
        }

        entity.Name = this.Name;
        entity.Url = this.Url;
        entity.ExternalId = this.ExternalId;
        entity.CanSwitchCamera = this.CanSwitchCamera;

        return entity;
    }

    /// <summary>
    /// Copies Id as well, so a form opened for editing keeps its link to the stored entity.
    /// </summary>
    public void FillFromEntity(VideoStreamUrl entity)
    {
        this.Id = entity.Id;
        this.Name = entity.Name;
        this.Url = entity.Url;
        this.ExternalId = entity.ExternalId;
        this.CanSwitchCamera = entity.CanSwitchCamera;
    }
}
