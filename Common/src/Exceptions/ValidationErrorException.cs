/*
 * Holds one or more ValidationError items. Both constructors reject null, and the sequence form
 * also rejects an empty sequence, so Errors has at least one entry when the exception is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Exceptions;

public class ValidationErrorException : Exception
{
    public IEnumerable<ValidationError> Errors { get; }

    public ValidationErrorException(ValidationError validationError)
    {
        if (validationError == null)
        {
            throw new ArgumentNullException(nameof(validationError));
        }

        Errors = new[]
        {
            validationError
        };
    }

    public ValidationErrorException(IEnumerable<ValidationError> validationErrors)
    {
        if (validationErrors == null)
        {
            throw new ArgumentNullException(nameof(validationErrors));
        }

        if (!validationErrors.Any())
        {
            throw new ArgumentException("At least one validation error is required.");
        }

        // The sequence is stored as given and not copied, so a lazy query runs again each time
        // Errors is read.
        Errors = validationErrors;
    }
}
