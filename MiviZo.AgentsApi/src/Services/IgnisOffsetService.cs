/*
 * Stores an integer offset in the site's IgnisACPStateSettings. Writers take a process-wide
 * semaphore, so the read, change and write of the settings object cannot interleave between calls.
 */
using MiviZo.AgentsApi.Interfaces;
using DomainServices.Settings.Sites;

namespace MiviZo.AgentsApi.Services
{
    public class IgnisOffsetService : IIgnisOffsetService
    {
        private static readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1);

        private readonly ISiteSettingsProvider siteSettingsProvider;

        public IgnisOffsetService(ISiteSettingsProvider siteSettingsProvider)
        {
            this.siteSettingsProvider = siteSettingsProvider;
        }

        public async Task SaveOffset(int offset)
        {
            try
            {
                await semaphoreSlim.WaitAsync();

                var siteSettings = await siteSettingsProvider.GetValueAsync(s => s.IgnisACPStateSettings);

                // An unchanged offset returns without writing; the finally block still releases
                // the semaphore.
                if (siteSettings.Offset == offset)
                    return;
                siteSettings.Offset = offset;

                await siteSettingsProvider.SetValueAsync(s => s.IgnisACPStateSettings, siteSettings);
            }
            finally
            {
                semaphoreSlim.Release();
            }
        }

    }
}
