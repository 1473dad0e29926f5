/*
 * Carries report Header and Footer text, an Organization name, and a postal address split into
 * street, second line, city, postal code, state and country.
 */
using System;

namespace DomainServices.Settings.Sites.Types
{
    public class ReportDataSettings
    {
        /// <summary>
        /// Every field is a free string with no default or validation, and each starts null.
        /// </summary>
        public String Header
        {
            get;
            set;
        }

        public String Organization
        {
            get;
            set;
        }

        public String Footer
        {
            get;
            set;
        }

        public String Street
        {
            get;
            set;
        }

        public String AddressLine2
        {
            get;
            set;
        }

        public String City
        {
            get;
            set;
        }

        public String PostalCode
        {
            get;
            set;
        }

        public String State
        {
            get;
            set;
        }

        public String Country
        {
            get;
            set;
        }
    }
}
