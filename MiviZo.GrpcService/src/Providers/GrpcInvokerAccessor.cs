using MiviZo.GrpcService.Interfaces;
using DomainModel.Security;

namespace MiviZo.GrpcService.Providers
{
    /// <summary>
    /// Builds the invoker of the current scope from the caller's security context, once per scope.
    /// </summary>
    public class GrpcInvokerAccessor : IGrpcInvokerAccessor
    {
        private readonly ISecurityContextProvider securityContextProvider;
        private GrpcInvoker invoker;

        public GrpcInvokerAccessor(ISecurityContextProvider securityContextProvider)
        {
            this.securityContextProvider = securityContextProvider;
        }

        public GrpcInvoker Invoker => invoker ??= CreateInvoker();

        private GrpcInvoker CreateInvoker()
        {
            var securityContext = securityContextProvider.Get();
            var result = new GrpcInvoker
            {
                UserId = securityContext.UserId.ToString(),
                UserName = securityContext.UserName ?? string.Empty
            };

            // The agent type stays unset for ordinary users; agents carry it in their claims.
            if (securityContext.BranemexAgentType.HasValue)
            {
                result.AgentType = (AgentType)securityContext.BranemexAgentType.Value;
            }

            return result;
        }
    }
}
