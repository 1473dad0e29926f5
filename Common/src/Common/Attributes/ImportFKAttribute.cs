/*
 * Marks properties that hold names of imported items with the AdminCategoryEnum and ExportItemEnum
 * they refer to, and collects every marked public property of an object together with its names.
 */
using Common.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Common.Attributes
{
    public class ImportFKAttribute : Attribute
    {
        public AdminCategoryEnum AdminCategoryEnum { get; set; }
        public ExportItemEnum ExportItemEnum { get; set; }
        public ImportFKAttribute(AdminCategoryEnum adminCategoryEnum, ExportItemEnum exportItemEnum)
        {
            AdminCategoryEnum = adminCategoryEnum;
            ExportItemEnum = exportItemEnum;
        }
        public static List<Tuple<ImportFKAttribute, List<string>>> GetAttributes(object obj)
        {
            return obj.GetType().GetProperties().Where(x => x.GetCustomAttribute<ImportFKAttribute>() != null).Select(x =>
            {
                var attr = x.GetCustomAttribute<ImportFKAttribute>();
                // A string property becomes a one-item list, which may hold null; any other type
                // is cast with as, so a null value or one that is not a List<string> gives null.
                var names = x.PropertyType == typeof(string) ? new List<string>() { x.GetValue(obj) as string } :  x.GetValue(obj) as List<string>;
                return new Tuple<ImportFKAttribute, List<string>>(attr, names);
            }).ToList();
        }
    }
}
