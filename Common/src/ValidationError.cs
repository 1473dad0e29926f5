/*
 * Pairs a client message with the name of the member it concerns.
 */
namespace Common
{
    public class ValidationError
    {
        public string MemberName { get; set; }
        public ClientMessage ClientMessage { get; set; }
    }
}
