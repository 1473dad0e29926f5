/*
 * Reports the outcome of adding a resource group; the constructor requires the result value, and
 * Message may stay null.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources
{
    public class AddResourceGroupResultContract
    {
        public ResourceAddEditResultEnum Result { get; set; }

        public string Message { get; set; }

        public AddResourceGroupResultContract(ResourceAddEditResultEnum result)
        {
            this.Result = result;
        }
    }
}
