namespace MiviZo.Infrastructure.UserSession.Services
{
    /// <summary>
    /// One timestamped session change; the date and the payload are set once, when the change is
    /// recorded.
    /// </summary>
    public class UserSessionDataOperation<T>
    {
        public UserSessionDataOperation(DateTime operationDate, T operationData)
        {
            OperationDate = operationDate;
            OperationData = operationData;
        }

        public DateTime OperationDate { get; private set; }
        public T OperationData { get; private set; }
    }
}
