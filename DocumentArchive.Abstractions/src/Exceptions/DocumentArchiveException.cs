/*
 * Base exception for archive errors, with the usual empty, message, and
 * message-plus-inner-exception constructors.
 */
namespace DocumentArchive.Abstractions.Exceptions;

public class DocumentArchiveException : Exception
{
   public DocumentArchiveException(){}

   public DocumentArchiveException(string message ) : base( message ){} 

   public DocumentArchiveException( string message, Exception innerException ) : base( message, innerException ){} 
}
