/*
 * Email failures share the abstract EmailException, so one catch handles both invalid credentials
 * and connection failures. Neither exception sets a message.
 */
using System;

namespace DomainServices.Exceptions.EmailingExceptions
{
	public abstract class EmailException : Exception
	{
		protected EmailException()
		{
		}
	}

	public class EmailInvalidCredentialsException : EmailException
	{
		public EmailInvalidCredentialsException()
		{
		}
	}

	public class EmailCannotConnectException : EmailException
	{
		public EmailCannotConnectException()
		{
		}
	}
}
