/*
 * Exposes the read-only IsAccessExternal flag, which tells whether the current access is external.
 */
namespace DomainModel.Security;

public interface IExternalAccessManager
{
  bool IsAccessExternal { get; }
}
