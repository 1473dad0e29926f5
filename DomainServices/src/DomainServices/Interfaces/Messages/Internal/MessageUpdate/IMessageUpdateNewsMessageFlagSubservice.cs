namespace DomainServices.Interfaces.Messages.Internal.MessageUpdate;

public interface IMessageUpdateNewsMessageFlagSubservice : IMessageUpdateFlagSubservice
{
}
