/*
 * Declares asynchronous profile operations: a password change and a profile edit, each returning
 * an operation result, plus a profile read.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Settings;

namespace DomainServices.Interfaces.Settings;

public interface IUserProfileService
{
    Task<OperationResultContract> ChangePassword(ChangePasswordContract contract);

    Task<OperationResultContract> EditProfile(EditUserProfileContract contract);

    Task<GetUserProfileContract> GetProfile();
}
