/*
 * Operation result for setting active roles, extended with the roles that were skipped. Both
 * constructors pass an empty message to the base, and the one-argument form leaves SkippedRoles
 * null.
 */
using DomainServices.Contracts.Common;
using System.Collections.Generic;

namespace MiviZo.Infrastructure.UserSession.Contracts
{
    public class SetActiveRolesResultContract : OperationResultContract
    {
        public List<BaseEntityContract> SkippedRoles { get; set; }

        public SetActiveRolesResultContract(bool success) : base(success, "")
        {
        }

        public SetActiveRolesResultContract(bool success, List<BaseEntityContract> skippedRoles) : this(success)
        {
            SkippedRoles = skippedRoles;
        }
    }
}
