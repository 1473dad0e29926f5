/*
 * Internal exception for when no map event handler matches a category and type. Its message names
 * both, as in "No event handler found matching MapEventCategory: A MapEventType: B".
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Exceptions
{
	class MapEventHandlerNotFoundException : Exception
	{
		public MapEventHandlerNotFoundException(MapEventCategory eventCategory, MapEventType eventType) : base("No event handler found matching "
                                                                                                               + $"MapEventCategory: {eventCategory} "
                                                                                                               + $"MapEventType: {eventType}" ) { }
	}
}
