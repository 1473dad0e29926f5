/*
 * Form contract for an alarm detail that converts in both directions with the AlarmDetail entity.
 * It also supplies the values used for uniqueness checks.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.AlarmDetails;

public class AlarmDetailFormInputContract : IFormInputContract, IConvertableToEntity<AlarmDetail>, IFillableFromEntity<AlarmDetail>
{
    public Guid? Id { get; set; }
    public string Name { get; set; }

    #region Constructors
    public AlarmDetailFormInputContract()
    {
    }

    public AlarmDetailFormInputContract(AlarmDetail alarmDetail)
        => FillFromEntity(alarmDetail);
    #endregion

    /// <summary>
    /// With no entity passed in, a new one is created. Only Name is written and Id never is, so an
    /// edit must pass in the existing entity for the change to land on it.
    /// </summary>
    public AlarmDetail GetEntity(AlarmDetail entity = null)
    {
        entity ??= new();

        entity.Name = Name;

        return entity;
    }

    public void FillFromEntity(AlarmDetail entity)
    {
        Id = entity.Id;
        Name = entity.Name;
    }

    /// <summary>
    /// A null Id becomes Guid.Empty, and Name is the only unique value.
    /// </summary>
    public UniqueValueContract GetUniqueValueContract()
        => new(Id.GetValueOrDefault(),
                [Name]);
}
