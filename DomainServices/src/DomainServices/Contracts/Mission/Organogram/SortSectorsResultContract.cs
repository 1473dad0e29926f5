/*
 * Reports whether sorting sectors succeeded, with a message.
 */
namespace DomainServices.Contracts.Mission.Organogram
{
    public class SortSectorsResultContract
    {
        public bool Success { get; set; }

        public string Message { get; set; }
    }
}
