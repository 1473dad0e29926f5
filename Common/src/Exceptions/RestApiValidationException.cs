/*
 * Stores a field and a message. Message puts the field in place of {0} when present; for example,
 * "{0} is required" with field Name gives "Name is required".
 */
using System;

namespace Common.Exceptions;

public class RestApiValidationException : ApplicationException
{
    private string _message { get; set; }

    public string Field { get; private set; }

    public override string Message => _message.Contains("{0}") ?
                                      string.Format(_message, Field) :
                                      _message;

    public RestApiValidationException(string field, string message)
    {
        Field = field;
        _message = message;
    }
}
