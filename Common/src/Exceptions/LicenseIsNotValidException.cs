/*
 * Exception without a message or data; its type alone identifies the condition.
 */
using System;

namespace Common.Exceptions;

public class LicenseIsNotValidException : Exception
{
    public LicenseIsNotValidException()
    {
    }
}
