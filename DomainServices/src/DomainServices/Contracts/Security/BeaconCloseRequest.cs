/*
 * Request body holding one access token, read from the JSON key accessToken.
 */
using System.Text.Json.Serialization;

namespace DomainServices.Contracts.Security;

public class BeaconCloseRequest
{
	[JsonPropertyName("accessToken")]
	public string AccessToken { get; set; }
}
