namespace MiviZo.RestApi.Contracts.Authentication
{
    /// <summary>
    /// Sign-in reply; Token and RefreshToken are set only when IsAuthenticated is true, ErrorID
    /// tells why it failed otherwise.
    /// </summary>
    public class AuthenticationResultRestApiContract
    {
        public bool IsAuthenticated { get; set; }

        public string Token { get; set; }

        public string RefreshToken { get; set; }

        public string ErrorID { get; set; }

        public bool IsLicenseScenarioCulExceeded { get; set; }
    }
}
