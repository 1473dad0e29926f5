namespace MiviZo.RestApi.Contracts.Maps.Enums
{
    /// <summary>
    /// Inhöjd för nederbörden
    /// </summary>
    public enum FallMeasurementEnum
    {
        /// <summary>
        /// Numbering starts at 1, so a default zero matches no defined member.
        /// </summary>
        L = 1,
        CM = 2, 
        Inch = 3,
        M = 4
    }
}
