/*
 * Shared string constants for date formatting, token claims and authorization metadata. Bearer
 * keeps the trailing space that comes before the token.
 */
namespace MiviZo.GrpcService
{
    public static class Consts
    {
        public const string DateTimeOffsetKey = "DateTimeOffset";
        public const string DateTimeFormat = "dd.MM.yyyy HH:mm:ss";
        public const string UniqueTokenClaim = "unique_name";

        public const string Bearer = "Bearer ";

        public const string AuthorizationKey = "authorization";

    }
}
