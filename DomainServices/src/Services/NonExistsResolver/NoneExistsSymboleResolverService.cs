/*
 * Maps a symbol reference onto a usable symbol id during import. Both overloads fall back to the
 * symbol service's default import symbol when the name or id has no match.
 */
using DomainServices.Interfaces.Symbols;
using Interfaces.CommonServices;

namespace Services.NonExistsResolver
{
    public class NoneExistsSymboleResolverService : INoneExistsDependencyResolverService
    {

        private ISymbolService symbolService;
 
        public NoneExistsSymboleResolverService(ISymbolService symbolService)
        {
            this.symbolService = symbolService;
        }
        public Guid? ResolveIfNotExists(Guid key , Dictionary<Guid, string> reference)
        {
            // reference[key] supplies the name and throws KeyNotFoundException when key is absent.
            Guid? symbolId = symbolService.GetIdByNameAsync(reference[key]).Result ;

            if (symbolId.HasValue)
                return symbolId.Value;

            return symbolService.GetDefaultForImport().Result;
      
        }

        public Guid? ResolveIfNotExists(Guid key)
        {
            // An existing symbol id is returned as is; anything else is replaced by the default.
            var symbolExist = symbolService.Any(key);
            if (symbolExist)
                return key;
            return symbolService.GetDefaultForImport().Result;
        }
    }
}
