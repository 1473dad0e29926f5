namespace MiviZo.RestApi.Contracts.Maps.Enums
{
    /// <summary>
    /// Fall type means how it is raining, snowing or hagel what kind
    /// </summary>
    public enum FallTypeEnum
    {
        /// <summary>
        /// None is -1 and distinct from NoRainfall at 0; a default zero reads as NoRainfall. Values
        /// are explicit, so reordering members keeps numbers stable.
        /// </summary>
        None = -1,
        NoRainfall = 0,
        Dribble = 1, 
        Gusts = 2, 
        Downpour = 3, 
        Storms = 4, 
        RainAndSnow = 5, 
        Snow = 6, 
        HeavySnow = 7, 
        Blizzard = 8, 
        Rain = 9, 
        SomeFogs = 10, 
        FullFogs = 11, 
        TorrentialRain = 12, 
        Hail = 13
    }
}
