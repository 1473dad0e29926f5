/*
 * Reads the start-in-full-screen flag from site settings through the injected provider and returns
 * it wrapped in a UI settings contract.
 */
using System.Threading.Tasks;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security;
using DomainServices.Settings.Sites;

namespace DomainServices.Services.Security;

public class UiSettingsService : IUiSettingsService
{
	private readonly ISiteSettingsProvider siteSettingsProvider;

	public UiSettingsService(ISiteSettingsProvider siteSettingsProvider)
	{
		this.siteSettingsProvider = siteSettingsProvider;
	}

	public async Task<UiSettingsContract> Get()
	{
		// The lambda tells the provider which site setting to read; awaiting it yields the boolean
		// copied into the contract.
		bool startInFullScreen = await siteSettingsProvider.GetValueAsync(x => x.StartInFullScreenSetting);
		return new UiSettingsContract { StartInFullScreen = startInFullScreen };
	}
}
