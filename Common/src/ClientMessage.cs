using Common.Enums;

namespace Common;

/// <summary>
/// This abstract class represents a base client message.
/// </summary>
public abstract class ClientMessage
{
    #region Constructors

    /// <summary>
    /// Creates a <see cref="ClientMessage"/> instance.
    /// </summary>
    protected ClientMessage()
    {

    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the type of this client message.
    /// </summary>
    public abstract ClientMessageTypeEnum ClientMessageType { get; }

    #endregion
}
