using Common.Logging;
using DomainServices.Interfaces.Synchronization.Messages;
using Interfaces.CommonServices;
using System;
using System.Threading;

namespace DomainServices.Services.Messages.Synchronization.Messages
{
    /// <summary>
    /// Vrací kontext synchronizace zpráv.
    /// </summary>
    internal class MessageSynchronizationContextProvider : IMessageSynchronizationContextProvider
    {
        private readonly IEntityPropertiesSetterService entityPropertiesSetterService;
        private readonly ILogger logger;
        /// <summary>
        /// AsyncLocal makes the shared context follow the current async flow, so awaited calls
        /// inside a scope see it while parallel flows each keep their own value.
        /// </summary>
        private readonly AsyncLocal<MessageSynchronizationContext> sharedScope = new AsyncLocal<MessageSynchronizationContext>();

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="entityPropertiesSetterService">Servic pro nastavení vlastností entit.</param>
        /// <param name="logger">Logger.</param>
        public MessageSynchronizationContextProvider(IEntityPropertiesSetterService entityPropertiesSetterService, ILogger logger)
        {
            this.entityPropertiesSetterService = entityPropertiesSetterService;
            this.logger = logger;
        }

        /// <summary>
        /// Vrátí instanci kontextu synchronizace zpráv.
        /// </summary>
        /// <param name="createIfNecessary">Určuje, zda vytvořit novou instanci kontextu, pokud není dostupná.</param>
        /// <returns>Vrací kontext synchronizace zpráv.</returns>
        public MessageSynchronizationContext GetContext(bool createIfNecessary = true)
        {
            // Outside a shared scope each call returns a fresh context that is not stored, so two
            // calls do not share recorded information.
            if (sharedScope.Value == null
                && createIfNecessary)
            {
                return CreateContext();
            }

            // With createIfNecessary false this returns null when no shared scope is open.
            return sharedScope.Value;
        }

        /// <summary>
        /// Otevře nový kontext synchronizace zpráv.
        /// </summary>
        /// <returns>Vrací scope sdíleného kontextu synchronizace zpráv.</returns>
        public IDisposable CreateSharedScope() => new SharedContextScope(this, true);

        /// <summary>
        /// Otevře nový kontext synchronizace zpráv.
        /// </summary>
        /// <param name="synchronizationMessageContract">Objekt, pro který je kontext synchronizace vyvolán.</param>
        /// <returns>Vrací scope sdíleného kontextu synchronizace zpráv.</returns>
        public IDisposable CreateSharedScope(ISynchronizationMessageContract synchronizationMessageContract) => new SharedContextScope(this, synchronizationMessageContract);

        /// <summary>
        /// Vytvoří kontext synchronizace zpráv.
        /// </summary>
        /// <param name="synchronizationMessageContract">Objekt, pro který je kontext synchronizace vyvolán.</param>
        /// <returns>Vrací kontext synchronizace zpráv.</returns>
        protected MessageSynchronizationContext CreateContext(ISynchronizationMessageContract synchronizationMessageContract)
        {
            return new MessageSynchronizationContext(entityPropertiesSetterService, logger, synchronizationMessageContract);
        }

        /// <summary>
        /// Vytvoří kontext synchronizace zpráv.
        /// </summary>
        /// <returns>Vrací kontext synchronizace zpráv.</returns>
        protected MessageSynchronizationContext CreateContext()
        {
            return new MessageSynchronizationContext(entityPropertiesSetterService, logger);
        }

        /// <summary>
        /// Only the outermost scope owns the context: nested scopes see it already set and leave
        /// both creation and teardown to it.
        /// </summary>
        private sealed class SharedContextScope : IDisposable
        {
            private readonly MessageSynchronizationContextProvider currentContextProvider;
            private readonly bool alreadyShared;

            /// <summary>
            /// Konstruktor.
            /// </summary>
            /// <param name="currentContextProvider">Aktuální kontext synchronizace zpráv.</param>
            /// <param name="synchronizationMessageContract">Objekt, pro který je kontext synchronizace vyvolán.</param>
            public SharedContextScope(MessageSynchronizationContextProvider currentContextProvider, ISynchronizationMessageContract synchronizationMessageContract)
                : this(currentContextProvider, false)
            {
                // The chained constructor passes false, so it creates nothing and this branch
                // installs the context bound to the given contract instead.
                if (!alreadyShared)
                {
                    currentContextProvider.sharedScope.Value = currentContextProvider.CreateContext(synchronizationMessageContract);
                }
            }

            /// <summary>
            /// Konstruktor.
            /// </summary>
            /// <param name="currentContextProvider">Aktuální kontext synchronizace zpráv.</param>
            /// <param name="createContextIfNecessary">Určuje, zda vytvořit novou instanci kontextu, pokud není dostupná.</param>
            public SharedContextScope(MessageSynchronizationContextProvider currentContextProvider, bool createContextIfNecessary)
            {
                this.currentContextProvider = currentContextProvider ?? throw new System.ArgumentNullException(nameof(currentContextProvider));

                // Must be read before any assignment below, otherwise the scope would count its
                // own context as inherited and never clear it.
                alreadyShared = currentContextProvider.sharedScope.Value != null;

                if (!alreadyShared
                    && createContextIfNecessary)
                {
                    // A value set here in a constructor flows only to code called after it in the
                    // same async flow; a caller awaiting this from an outer method does not see
                    // it.
                    currentContextProvider.sharedScope.Value = currentContextProvider.CreateContext();
                }
            }

            /// <inheritdoc />
            public void Dispose()
            {
                if (!alreadyShared)
                {
                    // Verification runs before the value is cleared so it still sees everything
                    // recorded during the scope.
                    currentContextProvider.sharedScope.Value.VerifyApplicationOfTemplates();

                    // Clearing lets the next outermost scope in this flow start with a new context
                    // instead of reusing this one.
                    currentContextProvider.sharedScope.Value = default;
                }
            }
        }
    }
}
