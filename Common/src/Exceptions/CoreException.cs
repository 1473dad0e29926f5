/*
 * Builds its message with string.Format, so placeholders without matching args throw
 * FormatException.
 */
using System;

namespace Common.Exceptions;
public class CoreException : Exception
{
    public CoreException(string message, params object[] args)
    : base(string.Format(message, args))
    {
    }
}
