/*
 * Lists message categories; values 4 to 8 are unassigned.
 */
namespace MiviZo.RestApi.Contracts.Message
{
    public enum RestApiMessageCategoryEnum
    {
        ElsMessage = 1, 
        Message = 2, 
        Note = 3, 
        /// <summary>
        /// The members after this count up from 9, so Info is 10 and PressRelease is 14.
        /// </summary>
        ExternalMessage = 9,
        Info,
        Task,
        Alarm,
        StateLocationNotificationMessage,
        PressRelease
    }
}
