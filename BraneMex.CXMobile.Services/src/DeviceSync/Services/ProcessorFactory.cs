/*
 * Chooses the ISyncDataProcessor for a Data record. The constructor scans the interface's assembly
 * once for concrete processors that carry ProcessorTypeSelectorAttribute, and keeps only those
 * whose named public static method exists. GetScopedProcessor invokes each of those methods with
 * the record and resolves the first type that returns true from the given scope, else it resolves
 * UnhandledRecordProcessor.
 */
namespace BraneMex.CXMobile.Services.DeviceSync.Services;

using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using BraneMex.CXMobile.Services.DeviceSync.Models;
using BraneMex.CXMobile.Services.DeviceSync.Services.DataProcessors;

/// <summary>
/// Marks a processor class as selectable; the named method is looked up as a public static member
/// of that class.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class ProcessorTypeSelectorAttribute : Attribute
{
    public ProcessorTypeSelectorAttribute(string methodName)
    {
        this.MethodName = methodName;
    }

    public string MethodName { get; }
}


public class ProcessorFactory
{
    /// <summary>
    /// Selector-bearing processor types, kept in the order GetTypes returned them; that order
    /// decides which selector gets to match first.
    /// </summary>
    private readonly List<ProcessorTypeInfo> _processorTypeInfos;
    private readonly Type? _catchAllType;

    public ProcessorFactory()
    {
        _processorTypeInfos = typeof(ISyncDataProcessor).Assembly
            .GetTypes()
            .Where(t => typeof(ISyncDataProcessor).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract)
            .Select(t => new { Type = t, Attr = t.GetCustomAttribute<ProcessorTypeSelectorAttribute>() })
            .Where(x => x.Attr != null)
            .Select(x =>
                new ProcessorTypeInfo(
                    x.Type,
                    x.Type.GetMethod(x.Attr!.MethodName, BindingFlags.Public | BindingFlags.Static)
                )
            )
            .Where(info => info.CanHandleMethod != null)
            .ToList();

        _catchAllType = typeof(UnhandledRecordProcessor);
    }

    public ISyncDataProcessor GetScopedProcessor(IServiceScope scope, Data data)
    {
        try
        {
            var serviceProvider = scope.ServiceProvider;

            foreach (var info in _processorTypeInfos)
            {
                if (info.CanHandleMethod == null)
                    continue;
                // The selector receives the record as its one argument; a null result counts as
                // false, and a non-bool result makes the cast throw.
                if ((bool)(info.CanHandleMethod.Invoke(null, [data]) ?? false))
                    return (ISyncDataProcessor)serviceProvider.GetRequiredService(info.Type);
            }

            if (_catchAllType != null)
                return (ISyncDataProcessor)serviceProvider.GetRequiredService(_catchAllType);
        }
        catch (Exception ex)
        {
            // Wraps any failure, including a selector that throws or a type missing from the
            // container, and names the record's type.
            throw new InvalidOperationException("Error while selecting processor for type: " + data.type, ex);
        }

        throw new ArgumentException("No processor found for type: " + data.type);
    }

    private sealed record ProcessorTypeInfo(Type Type, System.Reflection.MethodInfo? CanHandleMethod);
}
