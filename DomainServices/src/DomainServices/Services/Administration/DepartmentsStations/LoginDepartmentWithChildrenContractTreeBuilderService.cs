/*
 * Binds the generic tree builder to login departments. It turns LoginDepartmentContract items into
 * LoginDepartmentWithChildrenContract objects through the injected object creator, which is passed
 * straight to the base class.
 */
using DomainServices.Contracts.Security;
using Interfaces.CommonServices;
using Services.CommonServices;

namespace DomainServices.Services.Administration.DepartmentsStations
{
    public class LoginDepartmentWithChildrenContractTreeBuilderService : TreeBuilderService<LoginDepartmentContract, LoginDepartmentWithChildrenContract>
    {
        public LoginDepartmentWithChildrenContractTreeBuilderService(IObjectCreatorService<LoginDepartmentContract, LoginDepartmentWithChildrenContract> objectCreatorService) : base(objectCreatorService)
        {
        }
    }
}
