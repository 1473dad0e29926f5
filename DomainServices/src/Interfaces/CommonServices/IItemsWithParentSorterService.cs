using System.Collections.Generic;
using Common.Interfaces;

namespace Interfaces.CommonServices
{
    /// <summary>
    /// Service for sorting the items with parent in order to ensure that the parents are always before the children in the resulting list.
    /// </summary>
    internal interface IItemsWithParentSorterService<T> where T:IItemWithParent
    {
        /// <summary>
        /// Sorts the items with parent in order to ensure that the parents are always before the children in the resulting list.
        /// Example: if we have the following items: 
        /// - Item1, Parent 1
        /// - Item2
        /// - Item3, Parent Item1
        /// - Item4, Parent Item3
        /// the resulting list will be: Item2, Item1, Item3, Item4
        /// </summary>
        public List<T> Sort(List<T> items);
    }
}
