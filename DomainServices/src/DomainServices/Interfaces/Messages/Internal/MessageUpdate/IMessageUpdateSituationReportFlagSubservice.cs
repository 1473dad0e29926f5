namespace DomainServices.Interfaces.Messages.Internal.MessageUpdate;

public interface IMessageUpdateSituationReportFlagSubservice : IMessageUpdateFlagSubservice
{
}
