/*
 * Forwards an added message as a gRPC request through the message stream service's Dorbevex send,
 * stamped with the invoker that is current when MediatR calls Handle.
 */
using Common.Enums.EntityEnums;
using MiviZo.GrpcService.Helpers;
using MiviZo.GrpcService.Interfaces;
using DomainServices.Notifications.Grpc;
using MediatR;

namespace MiviZo.GrpcService.NotificationHandlers;

public class MessageNotificationHandler(IGrpcMessageStreamService grpcMessageStreamService, IGrpcInvokerAccessor invokerAccessor)
    : INotificationHandler<AddMessageNotification>
{
    public async Task Handle(AddMessageNotification notification, CancellationToken cancellationToken)
    {
		// A null Priority or Direction is sent as 1, since the cast to int? keeps the null so the
		// fallback can apply. Accuracy, MessageStatus and MessageCategory are cast straight to
		// their numbers. Absent parent, type, Dorbevex and external ids become empty strings,
		// which protobuf string fields need in place of null.
		await grpcMessageStreamService.SendMessageToDorbevex(new GrpcMessageRequest
		{
			Id = notification.Id.ToString(),
			Text = notification.Text,
			SenderName = notification.Sender,
			ReceiverName = notification.Receiver,
			Priority = (int?)notification.Priority ?? 1,
			Direction = (int?)notification.Direction ?? 1,
			Accuracy = (int)notification.Accuracy,
			MessageStatus = (int)notification.MessageStatus,
			ParentMessageId = notification.ParentMessageId?.ToString() ?? string.Empty,
			MessageTypeId = notification.MessageTypeId?.ToString() ?? string.Empty,
			MessageTypeName = notification.MessageTypeName,
			MessageGroupKey = notification.MessageGroupKey.ToString(),
			DateCreated = GrpcTypeHelper.ConvertDateTime(notification.DateCreated),
			SenderDorbevexId = notification.SenderDorbevexId ?? string.Empty,
			ReceiverDorbevexId = notification.ReceiverDorbevexId ?? string.Empty,
			MissionId = notification.MissionId.ToString(),
			MissionExternalId = notification.MissionExternalId ?? string.Empty,
			Invoker = invokerAccessor.Invoker,
			SendToEls = notification.SendToEls,
			MessageCategory = (int)notification.MessageCategory
		});
	}
}
