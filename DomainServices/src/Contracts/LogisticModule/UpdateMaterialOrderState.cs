/*
 * Carries an order id and an optional returned quantity.
 */
using Enums.EntityEnums;
using System;

namespace Contracts.LogisticModule
{
    public class UpdateMaterialOrderState
    {
        public Guid Id { get; set; }
        public double? ReturnedQuantity { get; set; }

    }
}
