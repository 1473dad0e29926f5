/*
 * Result of an add operation that also carries the new entity's id.
 */
using System;

namespace DomainServices.Contracts.Common
{
    public class AddOperationResultContract : OperationResultContract
    {
        public Guid? Id { get; set; }

        public AddOperationResultContract(Guid? id, bool success = true, string message = "") : base(success, message)
        {
            Id = id;
        }

        public static AddOperationResultContract ResSuccess(Guid id)
        {
            return new AddOperationResultContract(id);
        }

        /// <summary>
        /// A failed add carries a null Id, so callers must check Success before reading it.
        /// </summary>
        public static AddOperationResultContract ResFail(string message = "")
        {
            return new AddOperationResultContract(null, false, message);
        }
    }
}
