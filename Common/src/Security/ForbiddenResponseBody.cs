/*
 * Holds an error code and message for a forbidden response body.
 */
namespace Common.Security
{
    public class ForbiddenResponseBody
    {
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
    }
}
