/*
 * Basic material row with name, unit, dangerous-goods flag, quantity and last update time.
 */
using System;
using Attributes;
using Enums;
using PagedSort = Enums.PagedSort;

namespace Contracts.LogisticModule
{
    public class MaterialContract
    {
        /// <summary>
        /// Marks Name as the property that the Name inventory sort option orders by.
        /// </summary>
        [OrderableProp(PagedSort.MaterialInventoryOrderOptions.Name)]
        public string Name { get; set; }
        public string UnitOfMeasure { get; set; }
        public bool DangerousGoods { get; set; }
        public double Quantity { get; set; }
        public DateTime LastUpdated { get; set; }
    }
}
