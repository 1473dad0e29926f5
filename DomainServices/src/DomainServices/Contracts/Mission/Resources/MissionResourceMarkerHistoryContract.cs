/*
 * Copies a mission resource's map marker snapshot between the MissionResourceMarkerHistory entity
 * and this contract. The entity constructor reads fourteen values and GetEntity writes the same
 * fourteen back, so a round trip keeps every property, Id and both dates included. A new property
 * must be added to both the constructor and GetEntity, or it is lost in one direction.
 */
using DomainModel.Entitites;
using System;

namespace DomainServices.Contracts.Mission.Resources;

public class MissionResourceMarkerHistoryContract
{
    #region Public Properties

    public Guid Id { get; set; }

    public DateTime DateCreated { get; set; }

    public DateTime DateModified { get; set; }

    public string Name { get; set; }

    public bool IsVisibleOnMap { get; set; }

    public double MarkerRotationAngle { get; set; }

    public int ActualResourceLeaderCount { get; set; }

    public int ActualGroupLeaderCount { get; set; }

    public int ActualStaffCount { get; set; }

    public int ActualScbaCount { get; set; }

    public string SymbolLabel { get; set; }

    public string SymbolBrush { get; set; }

    public Guid? SymbolId { get; set; }

    public Guid MissionResourceId { get; set; }

    #endregion Public Properties

    #region Public Constructors

    /// <summary>
    /// Leaves every property at its default, for example Id as Guid.Empty and the counts as 0.
    /// </summary>
    public MissionResourceMarkerHistoryContract()
    {
    }

    /// <summary>
    /// A null entity throws a NullReferenceException at the first property read.
    /// </summary>
    public MissionResourceMarkerHistoryContract(MissionResourceMarkerHistory entity)
    {
        ActualGroupLeaderCount = entity.ActualGroupLeaderCount;
        ActualResourceLeaderCount = entity.ActualResourceLeaderCount;
        SymbolLabel = entity.SymbolLabel;
        ActualScbaCount = entity.ActualScbaCount;
        ActualStaffCount = entity.ActualStaffCount;
        DateCreated = entity.DateCreated;
        DateModified = entity.DateModified;
        Id = entity.Id;
        IsVisibleOnMap = entity.IsVisibleOnMap;
        MarkerRotationAngle = entity.MarkerRotationAngle;
        MissionResourceId = entity.MissionResourceId;
        Name = entity.Name;
        SymbolBrush = entity.SymbolBrush;
        SymbolId = entity.SymbolId;
    }

    #endregion Public Constructors

    #region Public Methods

    /// <summary>
    /// Writes every mapped value into the given entity, or into a new one when none is passed, and
    /// returns it. Passing an existing entity updates it in place, overwriting its Id and
    /// DateCreated as well.
    /// </summary>
    public MissionResourceMarkerHistory GetEntity(MissionResourceMarkerHistory entity = null)
    {
        entity ??= new MissionResourceMarkerHistory();

        entity.ActualGroupLeaderCount = ActualGroupLeaderCount;
        entity.ActualResourceLeaderCount = ActualResourceLeaderCount;
        entity.SymbolLabel = SymbolLabel;
        entity.ActualScbaCount = ActualScbaCount;
        entity.ActualStaffCount = ActualStaffCount;
        entity.DateCreated = DateCreated;
        entity.DateModified = DateModified;
        entity.Id = Id;
        entity.IsVisibleOnMap = IsVisibleOnMap;
        entity.MarkerRotationAngle = MarkerRotationAngle;
        entity.MissionResourceId = MissionResourceId;
        entity.Name = Name;
        entity.SymbolBrush = SymbolBrush;
        entity.SymbolId = SymbolId;

        return entity;
    }

    #endregion Public Methods
}
