/*
 * Index marker that is always unique; the one-argument form passes "IX_" plus the calling member
 * name, for example "IX_Code" on a Code property, to the base.
 */
using System;
using System.Runtime.CompilerServices;

namespace Common.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ImportKeyAttribute : IndexAttribute
    {
        public ImportKeyAttribute([CallerMemberName] string propertyName = null) : base("IX_" + propertyName) => this.IsUnique = true;

        public ImportKeyAttribute(string name, int order) : base(name, order) => this.IsUnique = true;
    }
}
