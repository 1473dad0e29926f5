namespace MiviZo.Infrastructure.UserSession.Services
{
    /// <summary>
    /// One timestamped session change; the date and the payload only have private setters and are
    /// never set here.
    /// </summary>
    public class UserSessionDataOperation<T>
    {
        public DateTime OperationDate { get; private set; }
        public T OperationData { get; private set; }
    }
}
