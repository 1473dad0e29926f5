namespace DomainServices.Interfaces.Messages.Internal.MessageUpdate;

public interface IMessageUpdatePressReleaseFlagSubservice : IMessageUpdateFlagSubservice
{
}
