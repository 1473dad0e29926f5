/*
 * Carries the add or edit input for a mission resource's SSR data and maps it onto a
 * MissionResourceSSRData entity. The array fields (ages, clothing colors, person statuses) are
 * serialized through JsonArrayHelper into the entity. The scalar fields are copied directly.
 */
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Resources;

public class MissionResourceSSRDataAddEditContract
{
    public Guid Id { get; set; }

    [TranslatedRequiredAttribute]
    public Guid MissionResourceId { get; set; }
    [TranslatedRequiredAttribute]
    public int PersonCount { get; set; }
    [TranslatedRequiredAttribute]
    public int[] PersonAges { get; set; }
    [TranslatedRequiredAttribute]
    public SSRClothingColorEnum[] ClothingColors { get; set; }
    [TranslatedRequiredAttribute]
    public DateTime DayTime { get; set; }
    [TranslatedRequiredAttribute]
    public SSRWeatherEnum Weather { get; set; }
    [TranslatedRequiredAttribute]
    public SSRPersonStatus[] PersonStatus { get; set; }

    /// <summary>
    /// Overwrites the given entity's fields in place but never touches its Id, so an edited entity
    /// keeps its own key and this contract's Id is not copied.
    /// </summary>
    public void FillEntity(MissionResourceSSRData entity)
    {
        entity.MissionResourceId = MissionResourceId;
        entity.ClothingColors = global::Common.JsonArrayHelper<SSRClothingColorEnum>.Serialize(ClothingColors);
        entity.DayTime = DayTime;
        entity.PersonAges = global::Common.JsonArrayHelper<int>.Serialize(PersonAges);
        entity.PersonCount = PersonCount;
        entity.PersonStatus = global::Common.JsonArrayHelper<SSRPersonStatus>.Serialize(PersonStatus);
        entity.Weather = Weather;
    }

    /// <summary>
    /// Starts from a new entity and reuses FillEntity, so the add path and the edit path map fields
    /// the same way.
    /// </summary>
    public MissionResourceSSRData GetEntity()
    {
        var entity = new MissionResourceSSRData();
        FillEntity(entity);
        return entity;
    }
}
