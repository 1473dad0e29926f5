/*
 * A flat view of one message list row, filled only by copying from a GetMessageListDto. Priority
 * and status stay numeric, while direction, view and transfer status, transport way and accuracy
 * arrive as strings.
 */
using DomainServices.Dto.Mission.Messages;

namespace DomainServices.Contracts.Messages
{
	public class GetMessageContract
	{
		public Guid Id { get; set; }
		public DateTime DateCreated { get; set; }
		public int Priority { get; set; }
		public string Direction { get; set; }
		public string ViewStatus { get; set; }
		public string TransportWay { get; set; }
		public string TransferStatus { get; set; }
		public string Accuracy { get; set; }
		public string Text { get; set; }
		public string MessageTypeName { get; set; }
		public string JobTypeName { get; set; }
		public string SenderName { get; set; }
		public string ReceiverName { get; set; }
		public int Status { get; set; }

		/// <summary>
		/// The only constructor, so each instance starts from a dto. A null dto throws
		/// NullReferenceException on the first read, and every value is copied one-to-one with no
		/// conversion.
		/// </summary>
		public GetMessageContract(GetMessageListDto getMessageListDto)
		{
			Id = getMessageListDto.Id;
			DateCreated = getMessageListDto.DateCreated;
			Priority = getMessageListDto.Priority;
			Direction = getMessageListDto.Direction;
			ViewStatus = getMessageListDto.ViewStatus;
			TransportWay = getMessageListDto.TransportWay;
			TransferStatus = getMessageListDto.TransferStatus;
			Accuracy = getMessageListDto.Accuracy;
			Text = getMessageListDto.Text;
			MessageTypeName = getMessageListDto.MessageTypeName;
			JobTypeName = getMessageListDto.JobTypeName;
			SenderName = getMessageListDto.SenderName;
			ReceiverName = getMessageListDto.ReceiverName;
			Status = getMessageListDto.Status;
		}
	}
}
