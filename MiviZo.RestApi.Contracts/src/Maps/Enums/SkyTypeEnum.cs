namespace MiviZo.RestApi.Contracts.Maps.Enums
{
    /// <summary>
    /// How the sky is look like
    /// </summary>
    public enum SkyTypeEnum
    {
        /// <summary>
        /// There is no member at 0, so a default value matches nothing; None is -1.
        /// </summary>
        None = -1,
        Sunny = 1, 
        Changing = 2, 
        Clouded = 3, 
        FullyClouds = 4, 
        StormClouds = 5, 
        FullStormClouds = 6
    }
}
