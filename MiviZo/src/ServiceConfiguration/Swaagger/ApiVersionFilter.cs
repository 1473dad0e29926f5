using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace MiviZo.ServiceConfiguration.Swaagger;

/// <summary>
/// Represents the Swagger/Swashbuckle operation filter that removes the implicit API version parameter.
/// </summary>
public class ApiVersionFilter : IOperationFilter
{
	/// <inheritdoc />
	public void Apply(OpenApiOperation operation, OperationFilterContext context)
	{
		// Matches are copied to a list first, because removing from Parameters while enumerating
		// it would throw.
		var apiParameters = operation.Parameters.Where(x => x.Name == "api-version").ToList();

		foreach (var apiParameter in apiParameters)
		{
			operation.Parameters.Remove(apiParameter);
		}
	}
}
