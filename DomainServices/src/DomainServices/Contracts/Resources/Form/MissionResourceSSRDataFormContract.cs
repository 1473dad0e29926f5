/*
 * Groups the option lists for clothing colors, weather and person statuses with one
 * MissionResourceSSRDataContract record.
 */
using Common.Enums.EntityEnums;
using Common.Enums;

namespace DomainServices.Contracts.Resources.Form;

public class MissionResourceSSRDataFormContract
{
    public List<EnumContract<SSRClothingColorEnum>> ClothingColors { get; set; }
    public List<EnumContract<SSRWeatherEnum>> Weather { get; set; }
    public List<EnumContract<SSRPersonStatus>> PersonStatuses { get; set; }
    public MissionResourceSSRDataContract Data { get; set; }
}
