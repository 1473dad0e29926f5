/*
 * A plain ApplicationException carrying only a message; MapUniqueNameException derives from it.
 */
using System;

namespace Common.Exceptions;

public class BusinessException : ApplicationException
{
    public BusinessException(string message)
        : base(message)
    {
    }
}
