/*
 * Reads the two stored service URLs through IAppSettingsProvider and returns them together in an
 * SSRUrlsContract.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;

using MiviZo.SmartSenseRescueClient;

using DomainServices.Settings.Core.Interfaces;

namespace DomainServices.Settings.AppSettings;

public class SSRUrlsProvider : ISSRUrlsProvider
{
	private readonly IAppSettingsProvider appSettingsProvider;

	public SSRUrlsProvider(IAppSettingsProvider appSettingsProvider)
	{
		this.appSettingsProvider = appSettingsProvider;
	}

	public async Task<SSRUrlsContract> Get()
	{
		// The two reads are awaited one after the other. Each lambda selects the AppSettings
		// property that supplies its value.
		var tubAnalysisUrl = await appSettingsProvider.GetValueAsync<string>(x => x.BranemexLiveTubAnalysisUrlSettings);
		var videoProcessorUrl = await appSettingsProvider.GetValueAsync<string>(x => x.BranemexLiveVideoProcessorUrlSettings);

		return new SSRUrlsContract
		{
			TubAnalysisUrl = tubAnalysisUrl,
			VideoProcessorUrl = videoProcessorUrl
		};
	}
}
