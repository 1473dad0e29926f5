namespace MiviZo.RestApi;

/// <summary>
/// Constants shared by the REST API controllers' routes.
/// </summary>
public static class RestApiConstants
{
    /// <summary>
    /// Route segment that every REST API controller sits under, as in "api/v1/rest-api/...".
    /// </summary>
    public const string RestApiPath = "rest-api";
}
