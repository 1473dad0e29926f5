/*
 * Picks which Els mission types a license may filter by, based on its IsForPolice flag, an isEls
 * switch and the IxraDexLvS flag, and wraps each chosen value in an EnumContract.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace Licensing.Helpers;

public static class ElsMissionTypeEnumHelper
{
    public static List<EnumContract<ElsMissionTypeEnum>> GetElsMissionTypesForFilter(
        License license, bool isEls = false)
        => GetElsMissionTypeValues(license, isEls)
            .Select(value => new EnumContract<ElsMissionTypeEnum>(value))	
            .ToList();
    private static ElsMissionTypeEnum[] GetElsMissionTypeValues(License license, bool isEls)
    {
        // Police licenses get Default and POL_BAO whatever isEls is. Other licenses get
        // Distribution and Delegation, plus Default when isEls is false.
        ElsMissionTypeEnum[] elsMissionTypes = license.IsForPolice
            ? isEls
                ? [ ElsMissionTypeEnum.Default, ElsMissionTypeEnum.POL_BAO ]
                : [ElsMissionTypeEnum.Default, ElsMissionTypeEnum.POL_BAO]
            : isEls
                ? [ ElsMissionTypeEnum.Distribution, ElsMissionTypeEnum.Delegation]
                : [ElsMissionTypeEnum.Default, ElsMissionTypeEnum.Distribution, ElsMissionTypeEnum.Delegation];

        // Without IxraDexLvS, Alarm and FireBrigade are removed, so a non-police Els license
        // ends with an empty array.
        if (!license.IxraDexLvS)
        {
            // Police arrays are unchanged by this filter, and a non-police non-Els license is left
            // with Default only.
            elsMissionTypes = elsMissionTypes.Where(v => v != ElsMissionTypeEnum.Distribution && v != ElsMissionTypeEnum.Delegation).ToArray();
        }
        return elsMissionTypes;
    }
}
