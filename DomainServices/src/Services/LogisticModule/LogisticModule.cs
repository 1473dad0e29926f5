using System;
using System.Collections.Generic;

namespace Services.LogisticModule
{
    // Contracts for Accepting Material Orders
    public class AcceptMaterialOrderContract
    {
        public System.Guid PredefinedMaterialId { get; set; }
        public double Quantity { get; set; }
        public System.Guid LandmarkObjectId { get; set; }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so errors holds one message
        /// at most and is empty only when the result is true.
        /// </summary>
        public bool IsValid(out string errors)
        {
            errors = string.Empty;

            if (PredefinedMaterialId == Guid.Empty)
            {
                errors = "Predefined Material ID cannot be empty.";
                return false;
            }

            // Zero and negative quantities are rejected. A NaN quantity passes, because every
            // comparison with NaN is false.
            if (Quantity <= 0)
            {
                errors = "Quantity must be greater than zero.";
                return false;
            }

            if (LandmarkObjectId == Guid.Empty)
            {
                errors = "Landmark Object ID cannot be empty.";
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Represents a request to accept a material order.
    /// </summary>
    public class AcceptMaterialRequest
    {
        /// <summary>
        /// Gets or sets the unique identifier for the request.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the list of orders associated with this request.
        /// </summary>
        public List<AcceptMaterialOrderContract> Orders { get; set; } = new List<AcceptMaterialOrderContract>();

        /// <summary>
        /// Validates the request and ensures all orders are valid.
        /// </summary>
        /// <param name="s">An output parameter that contains error messages if validation fails.</param>
        /// <returns>True if the request is valid; otherwise, false.</returns>
        public bool IsValid(out string s)
        {
            s = string.Empty;

            if (Id == Guid.Empty)
            {
                s = "Request ID cannot be empty.";
                return false;
            }

            // A null list is tested before Count so that it is rejected instead of throwing.
            if (Orders == null || Orders.Count == 0)
            {
                s = "At least one order must be provided.";
                return false;
            }

            // Orders are checked in list order and the first invalid one ends validation. Its
            // message is prefixed with "Orders error:" but does not say which order failed, and a
            // null order in the list would throw.
            foreach (var order in Orders)
            {
                if (!order.IsValid(out var orderError))
                {
                    s = $"Orders error: {orderError}";
                    return false;
                }
            }

            return true;
        }
    }
}
