/*
 * Checks whether a URL can be obtained, reporting through an operation result.
 */
namespace Interfaces.CommonServices
{
    using DomainServices.Contracts.Common;
    using System.Threading.Tasks;

    public interface IUrlHelperSubservice
    {
        Task<OperationResultContract> IsUrlObtainable(string url);
    }
}
