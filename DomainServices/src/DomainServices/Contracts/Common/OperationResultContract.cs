/*
 * Success flag plus a message with optional format arguments, returned by the edit and restore
 * services.
 */
namespace DomainServices.Contracts.Common
{
    public class OperationResultContract
    {
        public bool Success { get; set; }

        public string Message { get; set; }

        public object[] MessageArguments { get; set; }

        /// <summary>
        /// The parameterless form defaults to success with a null message, while the two-argument
        /// form defaults the message to an empty string.
        /// </summary>
        public OperationResultContract()
        {
            Success = true;
        }

        public OperationResultContract(bool success, string message = "")
        {
            Success = success;
            Message = message;
        }

        /// <summary>
        /// MessageArguments stays null unless this overload is used.
        /// </summary>
        public OperationResultContract(bool success, string message, 
            params object[] messageArguments)
        {
            Success = success;
            Message = message;
            MessageArguments = messageArguments;
        }

        public static OperationResultContract ResSuccess(string message = "")
        {
            return new OperationResultContract(true, message);
        }

        public static OperationResultContract ResFail(string message = "")
        {
            return new OperationResultContract(false, message);
        }
    }
}
