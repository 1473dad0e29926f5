/*
 * Exception that carries a separate error detail string, kept apart from the message passed to the
 * base class.
 */
using System;

namespace MiviZo.ArcgisTokenService;
    internal sealed class TokenRequestException : Exception
    {
        public string ErrorDetail { get; }

        public TokenRequestException(string message, string errorDetail) : base(message)
        {
            ErrorDetail = errorDetail;
        }
    }
