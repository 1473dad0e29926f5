/*
 * Maps a radio channel reference onto a usable channel id during import. When no match is found it
 * falls back to the channel service's default import channel instead of returning nothing. Both
 * overloads wait on the service's async calls through Result.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Administration.RadioChannels;
using Interfaces.CommonServices;

namespace Services.NonExistsResolver
{
    public class NoneExistsRadioChannelResolverService :INoneExistsDependencyResolverService
    {

        private IRadioChannelService radioChannelService;
 
        public NoneExistsRadioChannelResolverService(IRadioChannelService radioChannelService)
        {
            this.radioChannelService = radioChannelService;
        }
        public Guid? ResolveIfNotExists(Guid key , Dictionary<Guid, string> reference)
        {
            // The key only selects a name from reference; reference[key] throws
            // KeyNotFoundException when key is absent, so callers must include every key they
            // resolve.
            Guid? channelId = radioChannelService.GetIdByNameAsync(reference[key]).Result ;

            if (channelId.HasValue)
                return channelId.Value;

            return radioChannelService.GetDefaultForImport().Result;
      
        }

        /// <summary>
        /// Id check: key is returned unchanged if a radio channel with that id exists, otherwise
        /// the default import channel.
        /// </summary>
        public Guid? ResolveIfNotExists(Guid key)
        {
            var RadioChannelExist = radioChannelService.Any(key);
            if (RadioChannelExist)
                return key;
            return radioChannelService.GetDefaultForImport().Result;
        }
    }
}
