/*
 * Abstract base for change events; it holds only an action type, which subclasses inherit.
 */
using Common.Enums;
using EntityEnums = Common.Enums.EntityEnums;

namespace DomainModel.ChangeEvents;

public abstract class ChangeEventBase
{

    #region Constructors

    protected ChangeEventBase()
    {
    }

    #endregion

    #region Properties

    public EntityEnums.ActionTypeEnum ActionType { get; set; }

    #endregion
}
