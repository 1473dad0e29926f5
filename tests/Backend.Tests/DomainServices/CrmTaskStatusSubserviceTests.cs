using Common.Enums.EntityEnums;
using DomainServices.Services.MissionServices;

namespace Backend.Tests.DomainServicesRules;

public class CrmTaskStatusSubserviceTests
{
    [Fact]
    public void A_task_whose_messages_are_all_canceled_is_canceled_and_one_with_a_completed_message_completed()
    {
        var subservice = new CrmTaskStatusSubservice(null, null, null, null);

        Assert.Equal(MessageProcessingStatusEnum.Canceled, subservice.CalculateTaskProcessingStatus([MessageStatusEnum.Canceled, MessageStatusEnum.Canceled]));
        Assert.Equal(MessageProcessingStatusEnum.Completed, subservice.CalculateTaskProcessingStatus([MessageStatusEnum.Completed, MessageStatusEnum.Canceled]));
    }
}
