namespace MiviZo.RestApi.Contracts.Maps.Enums
{
    /// <summary>
    /// Barometertryck Enhet
    /// </summary>
    public enum PressureMeasurementEnum
    {
        /// <summary>
        /// Numbering starts at 1, so a default zero matches no defined member.
        /// </summary>
        Hpa = 1, 
        MmHG = 2, 
        InHg = 3
    }
}
