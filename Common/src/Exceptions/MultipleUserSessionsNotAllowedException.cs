/*
 * A SessionException subtype with no message or data of its own.
 */
namespace Common.Exceptions;

public class MultipleUserSessionsNotAllowedException : SessionException
{
    public MultipleUserSessionsNotAllowedException()
    {
    }    
}
