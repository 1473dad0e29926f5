/*
 * Plain exception with an optional message; its type alone carries the meaning.
 */
using System;

namespace Common.Exceptions;

public class MapCountExceededException : Exception
{
    public MapCountExceededException()
    {
    }

    public MapCountExceededException(string message)
        : base(message)
    {
    }
}
