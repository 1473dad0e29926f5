using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.AlarmKeywords;

/// <summary>
/// Do not change this to a record. <br />
/// Do not change this to a record. Model binder is unable to bind them properly
/// </summary>
public class FormAlarmKeywordContract
{
    public Guid? Id { get; set; }
    public string Keyword { get; set; }
    public bool ShowInELS { get; set; }
    public bool ImportAsRegularMission { get; set; }
    public MissionTypeEnum MissionType { get; set; }
    public string Name { get; set; }
    public bool IsLifeInDanger { get; set; }

    public FormAlarmKeywordContract()
    {
    }

    /// <summary>
    /// IsLifeInDanger is not read from the entity, so it stays false here.
    /// </summary>
    public FormAlarmKeywordContract(AlarmKeyword alarmKeyword)
    {
        Id = alarmKeyword.Id;
        Name = alarmKeyword.Name;
        Keyword = alarmKeyword.Keyword;
        MissionType = alarmKeyword.MissionType;
        ShowInELS = alarmKeyword.ShowInELS;
        ImportAsRegularMission = alarmKeyword.ImportAsRegularMission;
    }

    /// <summary>
    /// Copies form values onto the given keyword and returns it; Id and IsLifeInDanger are left as
    /// they are.
    /// </summary>
    public AlarmKeyword Fill(AlarmKeyword alarmKeyword)
    {
        alarmKeyword.Name = this.Name;
        alarmKeyword.Keyword = this.Keyword;
        alarmKeyword.MissionType = this.MissionType;
        alarmKeyword.ShowInELS = this.ShowInELS;
        alarmKeyword.ImportAsRegularMission = this.ImportAsRegularMission;

        return alarmKeyword;
    }
}
