/*
 * Asks for every order in the list of ids to be moved into one new material order state.
 */
using System;
using System.Collections.Generic;
using Enums.EntityEnums;

namespace Contracts.LogisticModule
{
    public class ChangeOrdersStateContract
    {
        public MaterialOrderState NewState { get; set; }
        public List<Guid> OrderIds { get; set; }
    }
}
