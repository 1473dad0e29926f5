/*
 * One line of an external order: the ordered material, its display name, unit, dangerous-goods
 * flag and the ordered quantity.
 */
using System;

namespace Contracts.LogisticModule
{
    public class ExternalOrderItemContract
    {
        public Guid   Id                  { get; set; }
        public Guid   PredefinedMaterialId { get; set; }
        public string Name                { get; set; }
        public string UnitOfMeasure       { get; set; }
        public bool   DangerousGoods      { get; set; }
        public double Quantity            { get; set; }
    }
}
