/*
 * Signals a missing attribute as an ObjectNotFoundException, passing the message through
 * unchanged.
 */
using Framework.Exceptions;

namespace Common.Exceptions;

public class AttributeNotFoundException : ObjectNotFoundException
{
    public AttributeNotFoundException(string message)
        : base(message)
    {

    }
}
