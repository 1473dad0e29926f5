/*
 * Site-scoped, soft-deletable definition of an extended property. It holds a name, a type stored
 * as its full-name string in Module, and allowed values packed into one pipe-separated string.
 * CheckValue is the test that EntityExtendedProperty.Validate applies.
 */
using Common.Attributes;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Entitites
{
    [SimpleEntitySync]
    [AdministrativeEntitySync]
    [Table("ExtendedProperty")]
    public class ExtendedProperty : SitedEntity, IEntity, IDeletableEntity
    {
        public string Name { get; set; }
        public string Module { get; private set; }
        [NotMapped]
        public Type Type
        {
            // Type.GetType resolves a name without an assembly qualifier only in the calling
            // assembly or the core library, so a type from elsewhere reads back as null.
            get
            {
                if (!string.IsNullOrEmpty(Module))
                    return Type.GetType(Module);
                return null;
            }
            set
            {
                // Stores FullName only, without the assembly name; a null value throws here.
                Module = value.FullName;
            }
        }

        [DeletedFlag]
        public DateTime? DeleteDate { get; set; }

        public string StringSeperatedValues { get; private set; }

        [NotMapped]
        public List<string> PossibleValues
        {
            get
            {
                // "a|b" gives ["a","b"]; an empty string gives one empty entry, and null gives none.
                if (StringSeperatedValues == null)
                    return new List<string>();
                return StringSeperatedValues.Split('|').ToList();
            }
        }

        /// <summary>
        /// Add("a") then Add("b") gives "a|b". A value that contains a pipe reads back as separate
        /// entries.
        /// </summary>
        public void Add(string value)
        {
            if (string.IsNullOrEmpty(StringSeperatedValues))
                StringSeperatedValues = value;
            else
                StringSeperatedValues = StringSeperatedValues + "|" + value;
        }

        public void ClearValues()
        {
            StringSeperatedValues = "";
        }

        public bool CheckValue(string value)
        {
            // The match ignores case, so "red" passes against "Red|Blue".
            if (string.IsNullOrEmpty(value))
                return true;

            return PossibleValues.Contains(value.ToLower(), StringComparer.OrdinalIgnoreCase);
        }
    }
}
