/*
 * Declares a class with only an empty constructor; it holds no data and has no behavior.
 */
using DomainModel;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Interfaces.Administration.Common;

namespace Contracts.DocumentArchive
{
    public class DocumentArchiveEditContract
    {
        public DocumentArchiveEditContract()
        {
        }
    }
}
