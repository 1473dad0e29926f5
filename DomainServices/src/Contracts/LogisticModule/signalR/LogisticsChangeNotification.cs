/*
 * Generic change message for logistics: the data type is fixed at construction, while the action
 * type and a payload of type T are set afterwards.
 */
using Common.Enums;
using Enums;

namespace Contracts.LogisticModule.signalR
{
    public class LogisticsChangeNotification<T>
    {
        public LogisticsChangeNotification(LogisticsChangeNotificationDataType dataType)
        {
            DataType = dataType;
        }

        public global::Common.Enums.EntityEnums.ActionTypeEnum ActionType { get; set; }
        public LogisticsChangeNotificationDataType DataType { get; set; }
        public T Data { get; set; }
    }
}
