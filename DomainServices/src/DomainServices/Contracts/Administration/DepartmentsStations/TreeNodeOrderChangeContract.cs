/*
 * Requests moving a tree node to a new order value, with an optional parent id.
 */
using System;
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Administration.DepartmentsStations
{
    public class TreeNodeOrderChangeContract
    {
        [TranslatedRequired]
        public Guid NodeId { get; set; }

        [TranslatedRequired]
        public int NewOrder { get; set; }

        public Guid? ParentId { get; set; }
    }
}
