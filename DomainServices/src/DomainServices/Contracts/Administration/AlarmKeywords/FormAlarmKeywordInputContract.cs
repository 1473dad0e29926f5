/*
 * Form and CSV import contract for an alarm keyword. It converts in both directions with the
 * AlarmKeyword entity and supplies the values for uniqueness checks. The two conversions copy the
 * same seven fields. Id is only read from the entity and is never written back, and the priority
 * and row number properties are outside both conversions.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.CsvImport;

namespace DomainServices.Contracts.Administration.AlarmKeywords;

public class FormAlarmKeywordInputContract : IFormInputContract, IConvertableToEntity<AlarmKeyword>, IFillableFromEntity<AlarmKeyword>, ICsvImportContractWithRowNumber
{
    public Guid? Id { get; set; }
    public string Keyword { get; set; }
    public bool ShowInELS { get; set; }
    public bool ImportAsRegularMission { get; set; }
    public MissionTypeEnum MissionType { get; set; }
    public string Name { get; set; }
    public bool IsLifeInDanger { get; set; }

    /// <summary>
    /// GetEntity and FillFromEntity neither read nor write MissionPriorityId or
    /// MissionPriorityName.
    /// </summary>
    public Guid? MissionPriorityId { get; set; }

    public string MissionPriorityName { get; set; }

    public string ExternalId { get; set; }

    /// <summary>
    /// Required by ICsvImportContractWithRowNumber. It is null unless something sets it, and the
    /// entity conversions ignore it.
    /// </summary>
    public int? CsvImportFileRowNumber { get; set; }

    #region Constructors
    public FormAlarmKeywordInputContract()
    {
    }

    public FormAlarmKeywordInputContract(AlarmKeyword alarmKeyword)
        => FillFromEntity(alarmKeyword);
    #endregion

    /// <summary>
    /// A null Id becomes Guid.Empty. ExternalId is passed on its own and again among the unique
    /// values, alongside Name and Keyword.
    /// </summary>
    public UniqueValueContract GetUniqueValueContract()
        => new(Id.GetValueOrDefault(),
               ExternalId,
               [Name, Keyword, ExternalId]);

    /// <summary>
    /// With no entity passed in, a new one is created. Existing fields not listed here keep their
    /// values, and Id is never assigned.
    /// </summary>
    public AlarmKeyword GetEntity(AlarmKeyword entity = null)
    {
        entity ??= new();

        entity.Name = Name;
        entity.Keyword = Keyword;
        entity.MissionType = MissionType;
        entity.ShowInELS = ShowInELS;
        entity.ImportAsRegularMission = ImportAsRegularMission;
        entity.IsLifeInDanger = IsLifeInDanger;
        entity.ExternalId = ExternalId;

        return entity;
    }

    public void FillFromEntity(AlarmKeyword entity)
    {
        Id = entity.Id;
        Name = entity.Name;
        Keyword = entity.Keyword;
        MissionType = entity.MissionType;
        ShowInELS = entity.ShowInELS;
        ImportAsRegularMission = entity.ImportAsRegularMission;
        IsLifeInDanger = entity.IsLifeInDanger;
        ExternalId = entity.ExternalId;
    }
}
