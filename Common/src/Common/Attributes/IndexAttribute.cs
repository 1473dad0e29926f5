/*
 * Index marker whose two constructors both set IsUnique to true; only the two-argument form sets
 * Order, otherwise Order stays 0.
 */
using System;
using System.Runtime.CompilerServices;

namespace Common.Attributes
{
    public class IndexAttribute : Attribute
    {
        public bool IsUnique { get; set; }

        public int Order { get; set; }

        public IndexAttribute([CallerMemberName] string propertyName = null) => this.IsUnique = true;

        public IndexAttribute(string name, int order)
        {
            this.IsUnique = true;
            this.Order = order;
        }
    }
}
