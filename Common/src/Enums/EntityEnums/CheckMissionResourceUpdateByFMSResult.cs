namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// Each step includes the previous one: 3 updates the working status and also the mission
    /// status.
    /// </summary>
    public enum CheckMissionResourceUpdateByFMSResult
    {
        None = 1, //no update
        UpdateWorkingStatus = 2, //working status update only
        UpdateWorkingStatusAndMissionStatus = 3, //working status and mission status update
    }
}
