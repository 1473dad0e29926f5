namespace Common.Resources {
    public partial class Resource {

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimTriageLocationsDialog_Edit_Title ähnelt.
        /// </summary>
        public static string VictimTriageLocationsDialog_Edit_Title {
            get {
                return ResourceManager.GetString("VictimTriageLocationsDialog_Edit_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimVerbalResponseLevelEnum_Level1 ähnelt.
        /// </summary>
        public static string VictimVerbalResponseLevelEnum_Level1 {
            get {
                return ResourceManager.GetString("VictimVerbalResponseLevelEnum_Level1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimVerbalResponseLevelEnum_Level2 ähnelt.
        /// </summary>
        public static string VictimVerbalResponseLevelEnum_Level2 {
            get {
                return ResourceManager.GetString("VictimVerbalResponseLevelEnum_Level2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimVerbalResponseLevelEnum_Level3 ähnelt.
        /// </summary>
        public static string VictimVerbalResponseLevelEnum_Level3 {
            get {
                return ResourceManager.GetString("VictimVerbalResponseLevelEnum_Level3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimVerbalResponseLevelEnum_Level4 ähnelt.
        /// </summary>
        public static string VictimVerbalResponseLevelEnum_Level4 {
            get {
                return ResourceManager.GetString("VictimVerbalResponseLevelEnum_Level4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimVerbalResponseLevelEnum_Level5 ähnelt.
        /// </summary>
        public static string VictimVerbalResponseLevelEnum_Level5 {
            get {
                return ResourceManager.GetString("VictimVerbalResponseLevelEnum_Level5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimView_Hospitals ähnelt.
        /// </summary>
        public static string VictimView_Hospitals {
            get {
                return ResourceManager.GetString("VictimView_Hospitals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimView_Victims ähnelt.
        /// </summary>
        public static string VictimView_Victims {
            get {
                return ResourceManager.GetString("VictimView_Victims", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_AbleToWalk ähnelt.
        /// </summary>
        public static string VictimWizardItem_AbleToWalk {
            get {
                return ResourceManager.GetString("VictimWizardItem_AbleToWalk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_AlreadyDead ähnelt.
        /// </summary>
        public static string VictimWizardItem_AlreadyDead {
            get {
                return ResourceManager.GetString("VictimWizardItem_AlreadyDead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_ApneaButtonText ähnelt.
        /// </summary>
        public static string VictimWizardItem_ApneaButtonText {
            get {
                return ResourceManager.GetString("VictimWizardItem_ApneaButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_Breathing ähnelt.
        /// </summary>
        public static string VictimWizardItem_Breathing {
            get {
                return ResourceManager.GetString("VictimWizardItem_Breathing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_BreathingButtonText ähnelt.
        /// </summary>
        public static string VictimWizardItem_BreathingButtonText {
            get {
                return ResourceManager.GetString("VictimWizardItem_BreathingButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_DyingButtonText ähnelt.
        /// </summary>
        public static string VictimWizardItem_DyingButtonText {
            get {
                return ResourceManager.GetString("VictimWizardItem_DyingButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_DyingYesButtonText ähnelt.
        /// </summary>
        public static string VictimWizardItem_DyingYesButtonText {
            get {
                return ResourceManager.GetString("VictimWizardItem_DyingYesButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_Injured ähnelt.
        /// </summary>
        public static string VictimWizardItem_Injured {
            get {
                return ResourceManager.GetString("VictimWizardItem_Injured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_LessThan30ButtonText ähnelt.
        /// </summary>
        public static string VictimWizardItem_LessThan30ButtonText {
            get {
                return ResourceManager.GetString("VictimWizardItem_LessThan30ButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_MentalStatus ähnelt.
        /// </summary>
        public static string VictimWizardItem_MentalStatus {
            get {
                return ResourceManager.GetString("VictimWizardItem_MentalStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_MoreThan30ButtonText ähnelt.
        /// </summary>
        public static string VictimWizardItem_MoreThan30ButtonText {
            get {
                return ResourceManager.GetString("VictimWizardItem_MoreThan30ButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_NoButton ähnelt.
        /// </summary>
        public static string VictimWizardItem_NoButton {
            get {
                return ResourceManager.GetString("VictimWizardItem_NoButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_PositionAirWay ähnelt.
        /// </summary>
        public static string VictimWizardItem_PositionAirWay {
            get {
                return ResourceManager.GetString("VictimWizardItem_PositionAirWay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_Prefusion ähnelt.
        /// </summary>
        public static string VictimWizardItem_Prefusion {
            get {
                return ResourceManager.GetString("VictimWizardItem_Prefusion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_PulseButtonDescription ähnelt.
        /// </summary>
        public static string VictimWizardItem_PulseButtonDescription {
            get {
                return ResourceManager.GetString("VictimWizardItem_PulseButtonDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_PulseButtonDescriptionLess ähnelt.
        /// </summary>
        public static string VictimWizardItem_PulseButtonDescriptionLess {
            get {
                return ResourceManager.GetString("VictimWizardItem_PulseButtonDescriptionLess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_PulseButtonDescriptionMore ähnelt.
        /// </summary>
        public static string VictimWizardItem_PulseButtonDescriptionMore {
            get {
                return ResourceManager.GetString("VictimWizardItem_PulseButtonDescriptionMore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_PulseLess2ButtonText ähnelt.
        /// </summary>
        public static string VictimWizardItem_PulseLess2ButtonText {
            get {
                return ResourceManager.GetString("VictimWizardItem_PulseLess2ButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_PulseMore2ButtonText ähnelt.
        /// </summary>
        public static string VictimWizardItem_PulseMore2ButtonText {
            get {
                return ResourceManager.GetString("VictimWizardItem_PulseMore2ButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_RespiratoryRate ähnelt.
        /// </summary>
        public static string VictimWizardItem_RespiratoryRate {
            get {
                return ResourceManager.GetString("VictimWizardItem_RespiratoryRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VictimWizardItem_YesButton ähnelt.
        /// </summary>
        public static string VictimWizardItem_YesButton {
            get {
                return ResourceManager.GetString("VictimWizardItem_YesButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Video_documentation ähnelt.
        /// </summary>
        public static string Video_documentation {
            get {
                return ResourceManager.GetString("Video_documentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VirusScan_NoThreatDetected ähnelt.
        /// </summary>
        public static string VirusScan_NoThreatDetected {
            get {
                return ResourceManager.GetString("VirusScan_NoThreatDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VirusScan_ThreatDetected ähnelt.
        /// </summary>
        public static string VirusScan_ThreatDetected {
            get {
                return ResourceManager.GetString("VirusScan_ThreatDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Fall_Blizzard ähnelt.
        /// </summary>
        public static string WeatherTimeline_Fall_Blizzard {
            get {
                return ResourceManager.GetString("WeatherTimeline_Fall_Blizzard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Fall_Downpour ähnelt.
        /// </summary>
        public static string WeatherTimeline_Fall_Downpour {
            get {
                return ResourceManager.GetString("WeatherTimeline_Fall_Downpour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Fall_Dribble ähnelt.
        /// </summary>
        public static string WeatherTimeline_Fall_Dribble {
            get {
                return ResourceManager.GetString("WeatherTimeline_Fall_Dribble", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Fall_Fog ähnelt.
        /// </summary>
        public static string WeatherTimeline_Fall_Fog {
            get {
                return ResourceManager.GetString("WeatherTimeline_Fall_Fog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Fall_Hail ähnelt.
        /// </summary>
        public static string WeatherTimeline_Fall_Hail {
            get {
                return ResourceManager.GetString("WeatherTimeline_Fall_Hail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Fall_HeavyFog ähnelt.
        /// </summary>
        public static string WeatherTimeline_Fall_HeavyFog {
            get {
                return ResourceManager.GetString("WeatherTimeline_Fall_HeavyFog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Fall_HeavySnow ähnelt.
        /// </summary>
        public static string WeatherTimeline_Fall_HeavySnow {
            get {
                return ResourceManager.GetString("WeatherTimeline_Fall_HeavySnow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Fall_Rain ähnelt.
        /// </summary>
        public static string WeatherTimeline_Fall_Rain {
            get {
                return ResourceManager.GetString("WeatherTimeline_Fall_Rain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Fall_Sleet ähnelt.
        /// </summary>
        public static string WeatherTimeline_Fall_Sleet {
            get {
                return ResourceManager.GetString("WeatherTimeline_Fall_Sleet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Fall_Snow ähnelt.
        /// </summary>
        public static string WeatherTimeline_Fall_Snow {
            get {
                return ResourceManager.GetString("WeatherTimeline_Fall_Snow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Fall_TorrentialRain ähnelt.
        /// </summary>
        public static string WeatherTimeline_Fall_TorrentialRain {
            get {
                return ResourceManager.GetString("WeatherTimeline_Fall_TorrentialRain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Gusts ähnelt.
        /// </summary>
        public static string WeatherTimeline_Gusts {
            get {
                return ResourceManager.GetString("WeatherTimeline_Gusts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_None ähnelt.
        /// </summary>
        public static string WeatherTimeline_None {
            get {
                return ResourceManager.GetString("WeatherTimeline_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Percipitation ähnelt.
        /// </summary>
        public static string WeatherTimeline_Percipitation {
            get {
                return ResourceManager.GetString("WeatherTimeline_Percipitation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_PercProbability ähnelt.
        /// </summary>
        public static string WeatherTimeline_PercProbability {
            get {
                return ResourceManager.GetString("WeatherTimeline_PercProbability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Pressure ähnelt.
        /// </summary>
        public static string WeatherTimeline_Pressure {
            get {
                return ResourceManager.GetString("WeatherTimeline_Pressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_RainSnowGusts ähnelt.
        /// </summary>
        public static string WeatherTimeline_RainSnowGusts {
            get {
                return ResourceManager.GetString("WeatherTimeline_RainSnowGusts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_RequestChange ähnelt.
        /// </summary>
        public static string WeatherTimeline_RequestChange {
            get {
                return ResourceManager.GetString("WeatherTimeline_RequestChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_SelectToPrint ähnelt.
        /// </summary>
        public static string WeatherTimeline_SelectToPrint {
            get {
                return ResourceManager.GetString("WeatherTimeline_SelectToPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Sky_Cloudy ähnelt.
        /// </summary>
        public static string WeatherTimeline_Sky_Cloudy {
            get {
                return ResourceManager.GetString("WeatherTimeline_Sky_Cloudy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Sky_FullyClouded ähnelt.
        /// </summary>
        public static string WeatherTimeline_Sky_FullyClouded {
            get {
                return ResourceManager.GetString("WeatherTimeline_Sky_FullyClouded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Sky_SunAndClouds ähnelt.
        /// </summary>
        public static string WeatherTimeline_Sky_SunAndClouds {
            get {
                return ResourceManager.GetString("WeatherTimeline_Sky_SunAndClouds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Sky_Sunny ähnelt.
        /// </summary>
        public static string WeatherTimeline_Sky_Sunny {
            get {
                return ResourceManager.GetString("WeatherTimeline_Sky_Sunny", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Sky_Thunderstorm ähnelt.
        /// </summary>
        public static string WeatherTimeline_Sky_Thunderstorm {
            get {
                return ResourceManager.GetString("WeatherTimeline_Sky_Thunderstorm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Sky_ThunderstormFullyClouded ähnelt.
        /// </summary>
        public static string WeatherTimeline_Sky_ThunderstormFullyClouded {
            get {
                return ResourceManager.GetString("WeatherTimeline_Sky_ThunderstormFullyClouded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_SnowHeight ähnelt.
        /// </summary>
        public static string WeatherTimeline_SnowHeight {
            get {
                return ResourceManager.GetString("WeatherTimeline_SnowHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_SnowWeight ähnelt.
        /// </summary>
        public static string WeatherTimeline_SnowWeight {
            get {
                return ResourceManager.GetString("WeatherTimeline_SnowWeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_SunCloudThunderstorms ähnelt.
        /// </summary>
        public static string WeatherTimeline_SunCloudThunderstorms {
            get {
                return ResourceManager.GetString("WeatherTimeline_SunCloudThunderstorms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_Temperature ähnelt.
        /// </summary>
        public static string WeatherTimeline_Temperature {
            get {
                return ResourceManager.GetString("WeatherTimeline_Temperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_WeatherWarning ähnelt.
        /// </summary>
        public static string WeatherTimeline_WeatherWarning {
            get {
                return ResourceManager.GetString("WeatherTimeline_WeatherWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_WindDirection ähnelt.
        /// </summary>
        public static string WeatherTimeline_WindDirection {
            get {
                return ResourceManager.GetString("WeatherTimeline_WindDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherTimeline_WindSpeed ähnelt.
        /// </summary>
        public static string WeatherTimeline_WindSpeed {
            get {
                return ResourceManager.GetString("WeatherTimeline_WindSpeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_Blizzard ähnelt.
        /// </summary>
        public static string WeatherWidget_Blizzard {
            get {
                return ResourceManager.GetString("WeatherWidget_Blizzard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_Changing ähnelt.
        /// </summary>
        public static string WeatherWidget_Changing {
            get {
                return ResourceManager.GetString("WeatherWidget_Changing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_Clouded ähnelt.
        /// </summary>
        public static string WeatherWidget_Clouded {
            get {
                return ResourceManager.GetString("WeatherWidget_Clouded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_Downpour ähnelt.
        /// </summary>
        public static string WeatherWidget_Downpour {
            get {
                return ResourceManager.GetString("WeatherWidget_Downpour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_Dribble ähnelt.
        /// </summary>
        public static string WeatherWidget_Dribble {
            get {
                return ResourceManager.GetString("WeatherWidget_Dribble", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_Fall ähnelt.
        /// </summary>
        public static string WeatherWidget_Fall {
            get {
                return ResourceManager.GetString("WeatherWidget_Fall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_FullFog ähnelt.
        /// </summary>
        public static string WeatherWidget_FullFog {
            get {
                return ResourceManager.GetString("WeatherWidget_FullFog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_FullStormClouds ähnelt.
        /// </summary>
        public static string WeatherWidget_FullStormClouds {
            get {
                return ResourceManager.GetString("WeatherWidget_FullStormClouds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_FullyClouds ähnelt.
        /// </summary>
        public static string WeatherWidget_FullyClouds {
            get {
                return ResourceManager.GetString("WeatherWidget_FullyClouds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_Gusts ähnelt.
        /// </summary>
        public static string WeatherWidget_Gusts {
            get {
                return ResourceManager.GetString("WeatherWidget_Gusts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_HeavySnow ähnelt.
        /// </summary>
        public static string WeatherWidget_HeavySnow {
            get {
                return ResourceManager.GetString("WeatherWidget_HeavySnow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_NoRainFall ähnelt.
        /// </summary>
        public static string WeatherWidget_NoRainFall {
            get {
                return ResourceManager.GetString("WeatherWidget_NoRainFall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_Pressure ähnelt.
        /// </summary>
        public static string WeatherWidget_Pressure {
            get {
                return ResourceManager.GetString("WeatherWidget_Pressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_RainAndSnow ähnelt.
        /// </summary>
        public static string WeatherWidget_RainAndSnow {
            get {
                return ResourceManager.GetString("WeatherWidget_RainAndSnow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_Sky ähnelt.
        /// </summary>
        public static string WeatherWidget_Sky {
            get {
                return ResourceManager.GetString("WeatherWidget_Sky", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_Snow ähnelt.
        /// </summary>
        public static string WeatherWidget_Snow {
            get {
                return ResourceManager.GetString("WeatherWidget_Snow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_SomeFogs ähnelt.
        /// </summary>
        public static string WeatherWidget_SomeFogs {
            get {
                return ResourceManager.GetString("WeatherWidget_SomeFogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_SomeRains ähnelt.
        /// </summary>
        public static string WeatherWidget_SomeRains {
            get {
                return ResourceManager.GetString("WeatherWidget_SomeRains", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_StormClouds ähnelt.
        /// </summary>
        public static string WeatherWidget_StormClouds {
            get {
                return ResourceManager.GetString("WeatherWidget_StormClouds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_Storms ähnelt.
        /// </summary>
        public static string WeatherWidget_Storms {
            get {
                return ResourceManager.GetString("WeatherWidget_Storms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_Sunny ähnelt.
        /// </summary>
        public static string WeatherWidget_Sunny {
            get {
                return ResourceManager.GetString("WeatherWidget_Sunny", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_Temperature ähnelt.
        /// </summary>
        public static string WeatherWidget_Temperature {
            get {
                return ResourceManager.GetString("WeatherWidget_Temperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_Updated ähnelt.
        /// </summary>
        public static string WeatherWidget_Updated {
            get {
                return ResourceManager.GetString("WeatherWidget_Updated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_Wind ähnelt.
        /// </summary>
        public static string WeatherWidget_Wind {
            get {
                return ResourceManager.GetString("WeatherWidget_Wind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_E ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_E {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_E", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_ENE ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_ENE {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_ENE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_ESE ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_ESE {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_ESE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_N ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_N {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_N", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_NE ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_NE {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_NE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_NNE ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_NNE {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_NNE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_NNW ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_NNW {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_NNW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_NW ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_NW {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_NW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_S ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_S {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_S", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_SE ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_SE {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_SE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_SSE ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_SSE {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_SSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_SSW ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_SSW {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_SSW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_SW ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_SW {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_SW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_W ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_W {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_W", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_WNW ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_WNW {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_WNW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindDirection_WSW ähnelt.
        /// </summary>
        public static string WeatherWidget_WindDirection_WSW {
            get {
                return ResourceManager.GetString("WeatherWidget_WindDirection_WSW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScale ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScale {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScale_Calm ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScale_Calm {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScale_Calm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScale_FreshBreeze ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScale_FreshBreeze {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScale_FreshBreeze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScale_Gale ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScale_Gale {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScale_Gale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScale_GentleBreeze ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScale_GentleBreeze {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScale_GentleBreeze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScale_HurricaneForce ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScale_HurricaneForce {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScale_HurricaneForce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScale_LightAir ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScale_LightAir {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScale_LightAir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScale_LightBreeze ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScale_LightBreeze {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScale_LightBreeze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScale_ModerateBreeze ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScale_ModerateBreeze {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScale_ModerateBreeze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScale_NearGale ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScale_NearGale {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScale_NearGale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScale_Storm ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScale_Storm {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScale_Storm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScale_StrongBreeze ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScale_StrongBreeze {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScale_StrongBreeze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScale_StrongGale ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScale_StrongGale {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScale_StrongGale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScale_ViolentStorm ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScale_ViolentStorm {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScale_ViolentStorm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScaleBFT ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScaleBFT {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScaleBFT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScaleKM/H ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScaleKM_H {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScaleKM/H", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScaleKN ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScaleKN {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScaleKN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScaleM/S ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScaleM_S {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScaleM/S", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScaleMPH ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScaleMPH {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScaleMPH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindScaleName ähnelt.
        /// </summary>
        public static string WeatherWidget_WindScaleName {
            get {
                return ResourceManager.GetString("WeatherWidget_WindScaleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeatherWidget_WindyAndGusts ähnelt.
        /// </summary>
        public static string WeatherWidget_WindyAndGusts {
            get {
                return ResourceManager.GetString("WeatherWidget_WindyAndGusts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WebSocketAddress_Invalid ähnelt.
        /// </summary>
        public static string WebSocketAddress_Invalid {
            get {
                return ResourceManager.GetString("WebSocketAddress_Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WFSLayer_FailedLoading ähnelt.
        /// </summary>
        public static string WFSLayer_FailedLoading {
            get {
                return ResourceManager.GetString("WFSLayer_FailedLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WFSLayer_SelectLayers_Title ähnelt.
        /// </summary>
        public static string WFSLayer_SelectLayers_Title {
            get {
                return ResourceManager.GetString("WFSLayer_SelectLayers_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WMSLayer_SelectLayers_Title ähnelt.
        /// </summary>
        public static string WMSLayer_SelectLayers_Title {
            get {
                return ResourceManager.GetString("WMSLayer_SelectLayers_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WMTSLayer_FailedLoading ähnelt.
        /// </summary>
        public static string WMTSLayer_FailedLoading {
            get {
                return ResourceManager.GetString("WMTSLayer_FailedLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WMTSLayer_SelectLayers_Title ähnelt.
        /// </summary>
        public static string WMTSLayer_SelectLayers_Title {
            get {
                return ResourceManager.GetString("WMTSLayer_SelectLayers_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die XmlImport_DialogTitle ähnelt.
        /// </summary>
        public static string XmlImport_DialogTitle {
            get {
                return ResourceManager.GetString("XmlImport_DialogTitle", resourceCulture);
            }
        }
    }
}
