/*
 * Holds default constants for the mail port and message-task recipient rights.
 */
namespace DomainModel.Helpers
{
    public static partial class ContextExtension
    {
        /// <summary>
        /// Stored as a string, unlike the integer constant below.
        /// </summary>
        private const string DefaultEmailPort = "995";
        private const int DefaultMessageTasksAllowedRecipientsRights = 0x7f;
    }
}
