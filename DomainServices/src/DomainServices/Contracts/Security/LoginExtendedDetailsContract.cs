/*
 * Carries the type of user, which may be null, and is set only through the constructor.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Security;

public class LoginExtendedDetailsContract
{
    public TypeOfUserEnum? TypeOfUser { get; set; }

    public LoginExtendedDetailsContract(TypeOfUserEnum? typeOfUser)
    {
        TypeOfUser = typeOfUser;
    }
}
