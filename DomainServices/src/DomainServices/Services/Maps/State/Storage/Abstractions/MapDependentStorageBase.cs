/*
 * Base for storage objects bound to one map. The map id is set once after construction, and
 * instances of the same storage kind with that map id lock on one shared per-map object. Derived
 * classes lock PerMapSyncRoot around their own operations. CreateAtomicOperationScope holds the
 * same lock until the scope is disposed, so several calls can run as one unit.
 */
using System;
using System.Collections.Concurrent;

using DomainServices.Interfaces.Maps.State.Storage.Abstractions;

namespace DomainServices.Services.Maps.State.Storage.Abstractions
{
    abstract class MapDependentStorageBase<TStorageKind> : IMapDependentStorage where TStorageKind : class, IMapDependentStorage
    {
        /// <summary>
        /// Static in a generic class, so each TStorageKind gets its own dictionary, and different
        /// storage kinds for the same map do not share a lock.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, object> mapSyncRoots = new ConcurrentDictionary<Guid, object>();

        private readonly object instanceSyncRoot = new object();
        private Guid? instanceMapId;

        /// <summary>
        /// Throws until SetInstanceMapId has run, so PerMapSyncRoot and new scopes need the id set
        /// first.
        /// </summary>
        public Guid MapId => instanceMapId ?? throw new InvalidOperationException("There is no Map ID specified for current instance.");

        protected object PerMapSyncRoot => mapSyncRoots.GetOrAdd(MapId, mapId => new object());

        public void SetInstanceMapId(Guid mapId)
        {
            lock (instanceSyncRoot)
            {
                if (instanceMapId.HasValue)
                {
                    throw new InvalidOperationException("Map ID can be set only once per instance.");
                }

                this.instanceMapId = mapId;
            }
        }

        public IDisposable CreateAtomicOperationScope()
        {
            return new MapDependentStorageAtomicOperationScope(this);
        }

        private class MapDependentStorageAtomicOperationScope : IDisposable
        {
            private readonly MapDependentStorageBase<TStorageKind> storageInstance;

            public MapDependentStorageAtomicOperationScope(MapDependentStorageBase<TStorageKind> storageInstance)
            {
                if (storageInstance == null)
                {
                    throw new ArgumentNullException(nameof(storageInstance));
                }

                this.storageInstance = storageInstance;
                // Monitor is reentrant, so lock statements on the same object in the storage's
                // methods still succeed on the owning thread inside the scope. Dispose must run on
                // the thread that entered.
                System.Threading.Monitor.Enter(storageInstance.PerMapSyncRoot);
            }

            public void Dispose()
            {
                System.Threading.Monitor.Exit(storageInstance.PerMapSyncRoot);
            }
        }
    }
}
