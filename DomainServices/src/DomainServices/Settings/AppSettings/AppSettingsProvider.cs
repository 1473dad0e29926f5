/*
 * Exposes AppSettings as IAppSettingsProvider, with all behaviour inherited from
 * BaseSettingsProvider built on the injected AppSettings instance.
 */
using DomainServices.Settings.Core;
using DomainServices.Settings.Core.Interfaces;

using Microsoft.Extensions.DependencyInjection;

namespace DomainServices.Settings.AppSettings;

internal class AppSettingsProvider : BaseSettingsProvider<AppSettings>, IAppSettingsProvider
{
	public AppSettingsProvider(AppSettings settingsConfiguration)
		: base(settingsConfiguration)
	{
	}
}
