/*
 * Configures Swagger generation when the options are built: every operation loses its api-version
 * parameter, and when several actions share a route and HTTP method only the first is documented.
 */
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.Extensions.Options;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace MiviZo.ServiceConfiguration.Swaagger
{
	/// <summary>
	/// Configures the Swagger generation options.
	/// </summary>
	public class ConfigureSwaggerOptions : IConfigureOptions<SwaggerGenOptions>
	{
		/// <inheritdoc />
		public void Configure(SwaggerGenOptions options)
		{
			options.OperationFilter<ApiVersionFilter>();
			options.ResolveConflictingActions(apiDescriptions => apiDescriptions.First());
		}

		static OpenApiInfo CreateInfoForApiVersion(string version, string title)
		{
			var info = new OpenApiInfo()
			{
				Title = title,
				Version = version,
			};

			return info;
		}
	}
}
