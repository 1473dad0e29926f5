/*
 * Finds enum members by the CSS class name in their ImageAttribute, searching the enum types of
 * this assembly that carry BaseAttribute or SymbolAttribute. It also maps resource services to
 * categories. The static constructor fills both type lists once, before any member is first used.
 * The Find methods then walk the lists in the order GetTypes returned the types and return the
 * first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainModel.Helpers
{
    public static class SymbolEnumHelper
    {
        /// <summary>
        /// Both lists are filled once, by the static constructor, from types in the assembly that holds
        /// the domain model (this helper's own assembly).
        /// </summary>
        public static List<Type> SymbolsEnumList = new List<Type>();
        public static List<Type> BaseEnumList = new List<Type>();

        static SymbolEnumHelper()
        {
            FillBase();
            FillSymbols();
        }

        private static void FillBase()
        {
            var assembly = typeof(SymbolEnumHelper).Assembly;
            
            Type[] assemblyTypes = assembly.GetTypes();
            foreach (Type enumtype in assemblyTypes)
            {
                // Only attributes declared directly on a type are seen, because inherit is false;
                // each type is added at most once.
                object[] attribsAtr = enumtype.GetCustomAttributes(typeof(BaseAttribute), false);
                if ((attribsAtr != null) && (attribsAtr.Length > 0))
                {
                    BaseEnumList.Add(enumtype);
                }
            }
        }

        private static void FillSymbols()
        {
            var assembly = typeof(SymbolEnumHelper).Assembly;

            Type[] assemblyTypes = assembly.GetTypes();
            foreach (Type enumtype in assemblyTypes)
            {
                object[] attribsSymbol = enumtype.GetCustomAttributes(typeof(SymbolAttribute), false);
                if ((attribsSymbol != null) && (attribsSymbol.Length > 0))
                {
                    SymbolsEnumList.Add(enumtype);
                }
            }
        }

        public static Enum FindEnumInAllBackground(string name)
        {
            // The early return on null matters, because otherwise FindEnumByImage would match any
            // member whose image attribute has a null CssClassName.
            if (name == null)
                return null;

            foreach (Type type in BaseEnumList)
            {
                Enum enumItem = FindEnumByImage(type, name);

                if (enumItem != null)
                    return enumItem;
            }

            return null;
        }

        /// <summary>
        /// Runs the same search as FindEnumInAllBackground, but over the SymbolAttribute types.
        /// </summary>
        public static Enum FindEnumInAllSymbols(string name)
        {
            if (name == null)
                return null;

            foreach (Type type in SymbolsEnumList)
            {
                Enum enumItem = FindEnumByImage(type, name);

                if (enumItem != null)
                    return enumItem;
            }

            return null;
        }

        /// <summary>
        /// Enum.GetValues throws ArgumentException when type is not an enum. The comparison is
        /// exact and case-sensitive, and the first matching member in GetValues order wins.
        /// </summary>
        public static Enum FindEnumByImage(Type type, string name)
        {
            foreach (Enum enumItem in Enum.GetValues(type))
            {
                var imageAttr = enumItem.GetAttributeOfType<ImageAttribute>();
                if (imageAttr != null && imageAttr.CssClassName == name)
                    return enumItem;
            }

            return null;
        }

        public static T GetAttributeOfType<T>(this Enum enumVal) where T : System.Attribute
        {
            var type = enumVal.GetType();
            // Looks up the member by the value's ToString name, then returns the first attribute
            // of type T, or null if there is none. A value with no named member, such as
            // (SomeEnum)99, gives an empty array, so memInfo[0] throws. When members share one
            // value, ToString picks one name, and that member's attributes are read.
            var memInfo = type.GetMember(enumVal.ToString());
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            return (attributes.Length > 0) ? (T)attributes[0] : null;
        }

        public static CategoryEnum? ResourceServiceToCategory(ResourceServicesEnum resource)
        {
            CategoryEnum? ret = null;

            // Values not listed here return null; War and Police both map to CategoryEnum.Police.
            switch (resource)
            {
                case ResourceServicesEnum.Fire:
                    ret = CategoryEnum.Fire;
                    break;
                case ResourceServicesEnum.Pogotovje:
                    ret = CategoryEnum.MEDICAL_VEHICLE;
                    break;
                case ResourceServicesEnum.War:
                    ret = CategoryEnum.Police;
                    break;
                case ResourceServicesEnum.Police:
                    ret = CategoryEnum.Police;
                    break;
                case ResourceServicesEnum.CivilProtection:
                    ret = CategoryEnum.RECREATION_SERVICE;
                    break;
                case ResourceServicesEnum.Ambulance:
                    ret = CategoryEnum.AMBULANCE;
                    break;
            }

            return ret;
        }
    }
}
