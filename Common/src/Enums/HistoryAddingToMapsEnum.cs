/*
 * Map targets where EsriAndStatic, 0x03, equals OnlyEsri 0x01 OR-ed with OnlyStatic 0x02.
 */
namespace Common.Enums
{
    public enum HistoryAddingToMapsEnum
    {
        OnlyEsri = 0x01,
        OnlyStatic = 0x02,
        EsriAndStatic = 0x03
    }
}
