using Common;
using Common.Enums.EntityEnums;

namespace Backend.Tests.CommonParts;

public class CommonEnumRulesTests
{
    [Fact]
    public void Mission_category_and_type_round_trip_through_the_flattened_value()
    {
        var flattened = MissionCategoryAndTypeHelper.GetValue(MissionCategoryEnum.Mission, MissionTypeEnum.Fire);
        var source = MissionCategoryAndTypeHelper.GetSourceValues(flattened);

        Assert.Equal(MissionCategoryAndTypeFlattened.Mission_Fire, flattened);
        Assert.Equal(MissionCategoryEnum.Mission, source.MissionCategory);
        Assert.Equal(MissionTypeEnum.Fire, source.MissionType);
    }

    [Fact]
    public void Simulation_template_collapses_to_simulation_and_unmapped_category_throws()
    {
        Assert.Equal(MissionCategoryAndTypeFlattened.Simulation_Standard,
            MissionCategoryAndTypeHelper.GetValue(MissionCategoryEnum.SimulationTemplate, MissionTypeEnum.Hazmat));
        Assert.Throws<NotImplementedException>(() =>
            MissionCategoryAndTypeHelper.GetValue(MissionCategoryEnum.OrganogramTemplate, MissionTypeEnum.Standard));
    }

    [Fact]
    public void Creation_choices_leave_out_simulation_template_import_and_special_operation_unless_enabled()
    {
        var withoutSpecial = MissionCategoryAndTypeHelper.GetTypesAvailableForCreatingMission(false).Select(x => x.Value).ToList();
        var withSpecial = MissionCategoryAndTypeHelper.GetTypesAvailableForCreatingMission(true).Select(x => x.Value).ToList();

        Assert.DoesNotContain(MissionCategoryAndTypeFlattened.Simulation_Standard, withoutSpecial);
        Assert.DoesNotContain(MissionCategoryAndTypeFlattened.Mission_Template, withoutSpecial);
        Assert.DoesNotContain(MissionCategoryAndTypeFlattened.Mission_Import, withoutSpecial);
        Assert.DoesNotContain(MissionCategoryAndTypeFlattened.Mission_SpecialOperation, withoutSpecial);
        Assert.Contains(MissionCategoryAndTypeFlattened.Mission_SpecialOperation, withSpecial);
    }

    [Fact]
    public void Share_status_prefers_an_area_restriction_over_full_access()
    {
        Assert.Equal(MissionShareStatusEnum.PartlyShared, MissionShareStatusEnumHelper.GetShareStatus(true, Guid.NewGuid()));
        Assert.Equal(MissionShareStatusEnum.FullyShared, MissionShareStatusEnumHelper.GetShareStatus(true, null));
        Assert.Equal(MissionShareStatusEnum.NotFullyShared, MissionShareStatusEnumHelper.GetShareStatus(false, null));
    }

    [Fact]
    public void Mission_state_label_puts_deleted_before_inactive_before_els_takeover()
    {
        Assert.Equal(MissionStateLabelEnum.Deleted, MissionStateLabelHelper.GetMissionStateLabel(true, true, true, MissionStateEnum.Active));
        Assert.Equal(MissionStateLabelEnum.Inactive, MissionStateLabelHelper.GetMissionStateLabel(true, false, false, MissionStateEnum.Finished));
        Assert.Equal(MissionStateLabelEnum.ElsTakenOver, MissionStateLabelHelper.GetMissionStateLabel(true, false, false, MissionStateEnum.Active));
        Assert.Equal(MissionStateLabelEnum.Active, MissionStateLabelHelper.GetMissionStateLabel(false, false, false, MissionStateEnum.Planned));
    }

    [Fact]
    public void Victim_with_a_past_hospital_entry_counts_as_delivered_and_one_with_a_future_entry_does_not()
    {
        Assert.Equal(Common.Enums.VictimTreatmenStateEnum.DeadOrDeliveredToHospital,
            Common.Enums.VictimTreatmenStateEnumHelper.Get(null, DateTime.UtcNow.AddHours(-1), VictimTriageEnum.First));
        Assert.Null(Common.Enums.VictimTreatmenStateEnumHelper.Get(null, DateTime.UtcNow.AddHours(1), VictimTriageEnum.First));
    }

    [Fact]
    public void Viewed_by_receiver_drops_every_other_flag()
    {
        var all = MessageViewStatusEnum.ViewedByReceiver | MessageViewStatusEnum.ViewedByRadio;

        Assert.Equal(MessageViewStatusEnum.ViewedByReceiver, MessageViewStatusEnumHelper.GetViewedByReceiverOrNone(all));
        Assert.Equal(MessageViewStatusEnum.None, MessageViewStatusEnumHelper.GetViewedByReceiverOrNone(MessageViewStatusEnum.ViewedByRadio));
    }

    [Fact]
    public void Only_categories_outside_the_exclusion_list_are_numbered_and_filtered()
    {
        Assert.True(MessageCategoryEnumHelper.ShouldNumberMessageByCategory(MessageCategoryEnum.Message));
        Assert.False(MessageCategoryEnumHelper.ShouldNumberMessageByCategory(MessageCategoryEnum.SimulationTimerStatus));

        Assert.True(MessageCategoryEnumHelper.GetOverviewFilterOptions(MessageCategoryEnum.Note).IsVisible);
        Assert.False(MessageCategoryEnumHelper.GetOverviewFilterOptions(MessageCategoryEnum.SimulationTimerStatus).IsVisible);
    }

    [Fact]
    public void Processing_status_converts_from_message_status_by_cast()
    {
        foreach (var status in Enum.GetValues<MessageProcessingStatusEnum>())
        {
            Assert.Equal(status.ToString(), ((MessageStatusEnum)(int)status).ToString());
        }
    }

    [Fact]
    public void Enum_helper_reads_translation_key_colour_and_name_forms()
    {
        Assert.Equal("Enum_MessageDirection_Incoming", EnumHelper.GetTranslationKey(MessageDirectionEnum.Incoming));
        Assert.Equal("Low", EnumHelper.GetTranslationKey(MessagePriorityEnum.Low));
        Assert.Equal(255, EnumHelper.GetRedFromColorAttribute(MissionPriorityColorEnum.Red));
        Assert.Equal("MISSION TEMPLATE", EnumHelper.GetStringFromValue(MissionCategoryEnum.MissionTemplate));
        Assert.Equal(MissionCategoryEnum.MissionTemplate, EnumHelper.GetValueFromString<MissionCategoryEnum>("mission_template"));
        Assert.Throws<ArgumentException>(() => EnumHelper.GetValueFromString<MissionCategoryEnum>("1"));
    }

    [Fact]
    public void Every_mission_state_is_listed_as_active_or_inactive_and_marked_as_state()
    {
        foreach (var state in Enum.GetValues<MissionStateEnum>())
        {
            Assert.True(MissionStateEnumHelper.ActiveMissionStates.Contains(state) ^ MissionStateEnumHelper.InactiveMissionStates.Contains(state));
            Assert.True(MissionStateEnumHelper.GetIsMissionState(state));
        }
    }
}
