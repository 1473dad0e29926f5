/*
 * Supplies the base external server service with the configuration key that names the OpenFireMap
 * server base URL. Apart from passing the configuration through its constructor, the class adds
 * nothing else.
 */
using MiviZo.OfflineMapsServer.Abstracts;
using MiviZo.OfflineMapsServer.Interfaces.Services.ExternalServerServices;
using Microsoft.Extensions.Configuration;


namespace MiviZo.OfflineMapsServer.Services.ExternalServerServices
{
	/// <summary>
	/// Klasa implementująca <see cref="IOpenFireMapService"/>
	/// </summary>
	public class OpenFireMapService : BaseExternalServerService, IOpenFireMapService
	{
		#region Constructors

		public OpenFireMapService(IConfiguration configuration) : base(configuration)
		{
		}

		#endregion


		protected override string BaseUrlKey { get; } = "OfflineMapsServer:OpenFireMapServerBaseUrl";
	}
}
