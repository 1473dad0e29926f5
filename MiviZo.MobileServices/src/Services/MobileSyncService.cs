/*
 * Handles one mobile sync message. It accepts a Data object or its JSON text, checks that type and
 * op are set, and picks the first registered ISyncDataProcessor that accepts the message. That
 * processor runs against a fresh CxCoreDbContext whose connection is held open for the whole call.
 * After the processor succeeds, the affected entity is read back through DataEntitiesContext, a
 * synchronization event is emitted (scoped to a mission when the entity has a non-null MissionId),
 * and an EntityChangeContext is dispatched. Emission exceptions are caught and its bool result is
 * ignored, so emission cannot turn a processed message into a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Synchronization;
using BraneMex.CXMobile.Services.CXDatabase;
using BraneMex.CXMobile.Services.DeviceSync.Models;
using BraneMex.CXMobile.Services.DeviceSync.Services;
using Common.Enums;
using Common.Enums.EntityEnums;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Services.Mobile;
using DataEntitiesContext = DomainModel.DataEntitiesContext;

namespace MiviZo.Mobile.Services.Services;

using Common.Logging;
using System.Text.Json;

public class MobileSyncService : IMobileSyncService
{
    private readonly IEnumerable<ISyncDataProcessor> _dataProcessors;
    private readonly IEntityChangeDispatcher _changeDispatcher;
    private readonly ISynchronizationEventEmitterService _synchronizationEventEmitterService;
    private readonly IDbContextFactory<CxCoreDbContext> _factory;
    /// <summary>
    /// Passed to the change dispatcher so that it can resolve its own services.
    /// </summary>
    private readonly IServiceProvider _sp;
    private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;
    private readonly ILogger _nlog;
    
    public MobileSyncService(
        IEnumerable<ISyncDataProcessor> dataProcessors,
        IEntityChangeDispatcher changeDispatcher,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IDbContextFactory<CxCoreDbContext> factory,
        IServiceProvider sp,
        Microsoft.Extensions.Logging.ILogger<MobileSyncService> logger,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        ILogger nlog)
    {
        _dataProcessors = dataProcessors;
        _changeDispatcher = changeDispatcher;
        _synchronizationEventEmitterService = synchronizationEventEmitterService;
        _factory = factory;
        _sp = sp;
        _dataContextProvider = dataContextProvider;
        _nlog = nlog;
    }

    /// <summary>
    /// Returns (true, null) only after the processor reports success; every other path returns
    /// false with a message that the controller puts into its 500 response.
    /// </summary>
    public async Task<(bool success, string? errorMessage)> HandleEvent(object eventMsg)
    {
        _nlog.SyncInfo("MSync Processing new message");

        // Convert string message to Data object if needed
        if (eventMsg is string messageString)
        {
            try
            {
                // System.Text.Json matches property names case-sensitively by default. JSON text
                // "null" deserializes to null and throws here, so it ends in the same error as
                // malformed JSON.
                eventMsg = JsonSerializer.Deserialize<Data>(messageString) 
                           ?? throw new InvalidOperationException("Deserialized Data object is null");
            }
            catch (Exception ex)
            {
                _nlog.Error(ex, $"Failed to convert Event to Data"); 
                return (false, "Invalid sync message: failed to convert Event to Data.");
            }
        }
        
        // Any other input type, including null, fails here.
        if (eventMsg is not Data message)
        {
            _nlog.Error("Invalid sync message: not a Data object");
            return (false, "Invalid sync message: not a Data object");
        }

        // The data field is not required at this point; a null data only stops event emission
        // later.
        if (message.type == null || message.op == null)
        {
            _nlog.Error($"Invalid sync message: missing required fields");
            return (false, "Invalid sync message: missing required fields");
        }
    
        // Processors are checked in registration order, so when several accept the message, the
        // one registered first handles it.
        var dataProcessor = _dataProcessors.FirstOrDefault(n => n.CanProcessData(message));
        if (dataProcessor == null)
        {
            _nlog.Error("No processor found for mobile sync message.");
            return (false, "No processor found for mobile sync message.");
        }
    
        var context = await _factory.CreateDbContextAsync();
        try
        {
            // EF Core leaves an explicitly opened connection open, so all of the processor's
            // operations share one connection until the finally block closes it.
            await context.Database.OpenConnectionAsync();
            
            // Process the sync message
            bool success = await dataProcessor.ProcessData(message, context);
            // A false result returns before TryEmitEvents, so no event or UI change is produced
            // for a failed message.
            if (!success)
            {
                _nlog.Error("Failed processing MSync message");
                return (false, "Failed to process sync message.");
            }
            
            // Emit synchronization events for UI event bus
            await TryEmitEvents(message);

            _nlog.SyncInfo($"MSync Successfully processed message: {message}");
            
            return (true, null);
        }
        catch (Exception ex)
        {
            // The returned error ID goes into the response, so a client-side failure can be
            // matched to the logged exception.
            var errorId = _nlog.ErrorWithId(ex, $"Error processing MSync message");
            return (false, $"Error processing MSync message: Error ID {errorId}: {ex.Message}");
        }
        finally
        {
            // Also runs on the early return after a failed processor call.
            await context.Database.CloseConnectionAsync();
        }
    }

    /// <summary>
    /// Emits synchronization events and dispatches entity change to UI when a sync message is received.
    /// </summary>
    /// <param name="message">The sync message containing entity data.</param>
    private async Task<bool> TryEmitEvents(Data message)
    {
        // Reads through a DataEntitiesContext from the provider, separate from the CxCoreDbContext
        // the processor used; the context is disposed when this method exits.
        try
        {
            await using var context = _dataContextProvider.Get();
            
            // type and op are checked again here because this method receives the message
            // directly; a null data field ends emission with no event and no dispatch.
            if (message.data == null || message.type == null || message.op == null)
            {
                _nlog.SyncInfo("Invalid sync message: missing required fields for event emission");
                return false;
            }

            // Get the entity from the database context
            var entity = await GetEntityFromMessage(message, context);
            // Null covers three cases: an unknown table name, an entity type with no primary key,
            // or no row with that key.
            if (entity == null)
            {
                _nlog.SyncInfo($"Warn: Entity not found for sync message: {message}");
                return false;
            }

            // Snapshot of every mapped property's current value keyed by property name; it
            // supplies the IDs for the event and becomes the Fields of the change context.
            var entityValues = context
                .Entry(entity)
                .Properties
                .ToDictionary(p => p.Metadata.Name, p => p.CurrentValue);

            // The event is emitted only when the entity has both SiteId and Id properties; without
            // them the event is skipped, but the UI change is still dispatched.
            if (entityValues.TryGetValue("SiteId", out var siteIdObj) && 
                entityValues.TryGetValue("Id", out var entityIdObj))
            {
                if (entityValues.TryGetValue("MissionId", out var missionIdObj) && missionIdObj != null)
                {
                    // MissionId is converted to a non-nullable Guid; a null MissionId is treated
                    // as an entity without a mission.
                    var missionId = ConvertToType<Guid>(missionIdObj);
                    // ConvertToType rejects null, so a null SiteId or Id throws into the catch
                    // below, and neither the event nor the dispatch happens.
                    var missionSiteId = ConvertToType<Guid?>(siteIdObj);
                    var missionEntityId = ConvertToType<Guid?>(entityIdObj);
                    
                    // Mission-specific entities use BaseMissionSynchronizationEvent
                    await _synchronizationEventEmitterService.EmitEvent(
                        new BaseMissionSynchronizationEvent(
                            SynchronizationEventType.MobileSync_DataEvent,
                            SynchronizationEventCategory.MobileSyncEvent,
                            missionId,
                            message,
                            missionEntityId,
                            missionSiteId));
                }
                else
                {
                    // Entities without a mission use BaseSynchronizationEvent
                    var missionSiteId = ConvertToType<Guid?>(siteIdObj);
                    var missionEntityId = ConvertToType<Guid?>(entityIdObj);
                    
                    // Same event without a mission ID, used when MissionId is absent or null.
                    await _synchronizationEventEmitterService.EmitEvent(
                        new BaseSynchronizationEvent(
                            SynchronizationEventType.MobileSync_DataEvent,
                            SynchronizationEventCategory.MobileSyncEvent,
                            message,
                            missionEntityId,
                            missionSiteId));
                }
            }

            // Dispatch entity change to UI
            var changeContext = new EntityChangeContext
            {
                TableName = message.type!,
                Fields = entityValues!,

                OperationType = message.op.ToLower() switch
                {
                    "put" => ActionTypeEnum.Add,
                    "patch" => ActionTypeEnum.Update,
                    "delete" => ActionTypeEnum.Delete,
                    _ => throw new InvalidOperationException($"Unknown operation type: {message.op}")
                },
            };

            // Reaching this line requires op to be put, patch or delete in any letter case; any
            // other op throws in the switch above and ends in the catch.
            _nlog.SyncInfo($"MSync Dispatching entity change to UI for table: {message.type}, operation: {message.op}");
            await _changeDispatcher.DispatchAsync(changeContext, serviceProvider: _sp);
            return true;
        }
        catch (Exception ex)
        {
            // Logged and reported as false; HandleEvent ignores that result, so the sync response
            // is unaffected.
            _nlog.Error(ex, $"MSync Error emitting events for sync message: {message}");
            return false;
        }
    }
    
    /// <summary>
    /// Gets the entity from the database based on the sync message.
    /// </summary>
    /// <param name="message">The sync message containing entity type and ID information.</param>
    /// <param name="context">Database context to use for the lookup.</param>
    /// <returns>The entity object if found, null otherwise.</returns>
    private static async Task<object?> GetEntityFromMessage(Data message, DataEntitiesContext context)
    {
        // Find the entity type by table name
        var entityType = context.Model.GetEntityTypes()
            .FirstOrDefault(e => e.GetTableName()?.Equals(message.type, StringComparison.InvariantCultureIgnoreCase) ?? false);

        // Table names are compared case-insensitively, and the first entity type whose table
        // matches message.type is used.
        if (entityType == null)
            return null;

        // Only the CLR type of the first key property is used to convert the message ID.
        var pkType = entityType.FindPrimaryKey()?.Properties.FirstOrDefault()?.ClrType;
        if (pkType == null)
            return null;

        // A null id makes ConvertToType throw, and TryEmitEvents catches that exception.
        var keyValues = message.id;
        var keyValue = ConvertToType(keyValues, pkType);

        // FindAsync returns an entity the context already tracks without querying; otherwise it
        // queries by key and returns null when no row exists.
        var entity = await context.FindAsync(entityType.ClrType, keyValue);
        return entity;
    }

    /// <summary>
    /// The unboxing cast works for nullable targets: converting to Guid? yields a boxed Guid, and
    /// (Guid?) unboxes it.
    /// </summary>
    private static T ConvertToType<T>(object keyValue)
    {
        return (T)ConvertToType(keyValue, typeof(T));
    }

    /// <summary>
    /// Values that are not Guid or enum targets go through Convert.ChangeType with the invariant
    /// culture, so the string "1.5" becomes the double 1.5 whatever the server culture is.
    /// </summary>
    private static object ConvertToType(object keyValue, Type targetType)
    {
        ArgumentNullException.ThrowIfNull(keyValue);

        // Handle nullable target types
        Type effectiveType = Nullable.GetUnderlyingType(targetType) ?? targetType;

        // The exact type is returned unchanged; for a Guid? target, a boxed Guid matches because
        // the nullable wrapper was removed above.
        if (keyValue.GetType() == effectiveType) return keyValue;
        // Handle common cases
        if (effectiveType == typeof(Guid)) 
            return keyValue switch
            {
                string str when Guid.TryParse(str, out var guid) => guid,
                Guid guid => guid,
                _ => throw new InvalidOperationException($"Could not convert primary key value '{keyValue}' to Guid.")
            };
        // Enum strings are parsed by name or numeric text, ignoring case. Numbers are first
        // converted to the enum's underlying type, so a long 2 for an int-backed enum becomes int
        // 2 and then that enum value.
        if (effectiveType.IsEnum)
            return keyValue is string enumStr 
                ? Enum.Parse(effectiveType, enumStr, true) 
                : Enum.ToObject(effectiveType, Convert.ChangeType(keyValue, Enum.GetUnderlyingType(effectiveType), System.Globalization.CultureInfo.InvariantCulture));

        // For everything else, use Convert.ChangeType
        return Convert.ChangeType(keyValue, effectiveType, System.Globalization.CultureInfo.InvariantCulture);
    }
}
