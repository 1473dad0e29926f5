/*
 * Logistic module permissions: resource view rights plus a dispatch right.
 */
namespace Contracts.Security.Permissions;

public class LogisticModulePermissionContract : ModuleResourceViewContract
{
    public bool CanDispatch { get; set; }
}
