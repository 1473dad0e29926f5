using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// Values 1 to 5 are explicit and name where a resource's location information came from. 0 is
    /// not a defined source.
    /// </summary>
    [GenerateClientEnum]
    public enum ResourceDataSourceEnum
    {
        /// <summary>
        /// Location Information from outside connections
        /// </summary>
        External = 1,
        /// <summary>
        /// A manuell set location (fix position in a mission map)
        /// </summary>
        Manual = 2,
        /// <summary>
        /// Location Information from a device that is connected with an android (CommandX Device App)
        /// </summary>
        Device = 3,
        /// <summary>
        /// Location Information from a telemetric unit (GPS tracker)
        /// </summary>
        Telemetry = 4,
        /// <summary>
        /// Location Information from the time picker 
        /// </summary>
        TimePicker = 5
    }
}
