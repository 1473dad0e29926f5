/*
 * Tests whether a controller action's class or method carries an attribute of type T, optionally
 * one that also satisfies a predicate. Inherited attributes are included, and a null descriptor
 * yields false instead of throwing.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Mvc.Controllers;

namespace Common.Extensions;

public static class ControllerActionDescriptorExtensions
{
    public static bool HasControllerAttribute<T>(this ControllerActionDescriptor controllerActionDescriptor)
    {
        return controllerActionDescriptor?.ControllerTypeInfo.GetCustomAttributes(true).Any(a => a is T) ?? false;
    }

    public static bool HasMethodAttribute<T>(this ControllerActionDescriptor controllerActionDescriptor)
    {
        return controllerActionDescriptor?.MethodInfo.GetCustomAttributes(true).Any(a => a is T) ?? false;
    }

    public static bool HasControllerAttribute<T>(this ControllerActionDescriptor controllerActionDescriptor, Func<T, bool> func)
    {
        // The predicate runs only on attributes that are T, and Any stops at the first match.
        return controllerActionDescriptor?.ControllerTypeInfo.GetCustomAttributes(true).Any(a => a is T t && func(t)) ?? false;
    }

    public static bool HasMethodAttribute<T>(this ControllerActionDescriptor controllerActionDescriptor, Func<T, bool> func)
    {
        return controllerActionDescriptor?.MethodInfo.GetCustomAttributes(true).Any(a => a is T t && func(t)) ?? false;
    }
}
