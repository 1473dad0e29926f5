/*
 * Supplies an ActiveDirectoryCacheEntitiesContext and opens database transactions as
 * IDbContextTransaction.
 */
using Microsoft.EntityFrameworkCore.Storage;

namespace DomainModel.Interfaces;

public interface IActiveDirectoryCacheEntitiesContextProvider
{
  IDbContextTransaction BeginTransaction();
  ActiveDirectoryCacheEntitiesContext Get();
}
