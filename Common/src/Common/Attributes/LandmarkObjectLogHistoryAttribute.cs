/*
 * Tags a type with a LoggableHistoryEntityEnum value and adds an extension on Type that reads it
 * back, returning null when the type has no such attribute.
 */
using Common.Attributes;
using Common.Enums;
using System;
using System.Reflection;

namespace Common.Attributes
{
    public static class LandmarkObjectLogHistoryAttributeHelper
    {
        /// <summary>
        /// The attribute keeps default usage and GetCustomAttribute searches base types, so a
        /// derived type reports its base class's value.
        /// </summary>
        public static LoggableHistoryEntityEnum? GetLoggableHistoryEntity(this Type type)
        {
            var attr = type.GetCustomAttribute<LoggableHistoryEntityAttribute>();

            return attr?.LoggableHistoryEntity;
        }
    }
    public class LoggableHistoryEntityAttribute : Attribute
    {
        public LoggableHistoryEntityEnum LoggableHistoryEntity { get; set; }
        public LoggableHistoryEntityAttribute(LoggableHistoryEntityEnum loggableHistoryEntity)
        {
            this.LoggableHistoryEntity = loggableHistoryEntity;
        }
    }
}
