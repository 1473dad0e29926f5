namespace Common.Enums.EntityEnums;
public static class GetActivationFileResultEnumHelper
{
    private static Dictionary<int, GetActivationFileResultEnum> Mapping = new()
    {
        {0, GetActivationFileResultEnum.Success},
        {1, GetActivationFileResultEnum.LicenseNotFound},
        {2, GetActivationFileResultEnum.LicenseTrialIsDisabled},
        {3, GetActivationFileResultEnum.LicenseAlreadyActivated},
        {4, GetActivationFileResultEnum.LicenseModified},
        {5, GetActivationFileResultEnum.UnableToConnect},
    };

    /// <summary>
    /// Maps a numeric result code from activation. A null or unlisted code, for example 9, becomes
    /// UnableToConnect.
    /// </summary>
    public static GetActivationFileResultEnum GetEnumValueFromCode(int? code)
    {
        return code != null && Mapping.ContainsKey((int)code) ? Mapping[(int)code] : GetActivationFileResultEnum.UnableToConnect;
    }
}
