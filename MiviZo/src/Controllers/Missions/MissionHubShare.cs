/*
 * Forwards connection-sharing operations to a remote service reached through the named HttpClient
 * "MissionHubShare", using relative paths that the client's configured base address resolves. Each
 * action builds a path and an optional body from its request contract, sends the call, and passes
 * the reply through ForwardResponse, which wraps it in a JSON envelope of success and content.
 * Exceptions are caught and wrapped the same way by ExceptionResult. As a result, upstream
 * failures and errors still reach the caller as HTTP 200, so callers must read the success flag
 * rather than the status code. The nested classes at the end are the request bodies the actions
 * bind.
 */
using Microsoft.AspNetCore.Mvc;
using System.Text;      
using System.Text.Json;   
using Newtonsoft.Json;   

namespace MiviZo.Controllers.Missions;


[Route("api/missionHubShare")]
public class MissionHubShare : Controller
{
    private readonly IHttpClientFactory _httpClientFactory;

    public MissionHubShare(IHttpClientFactory httpClientFactory)
    {
        _httpClientFactory = httpClientFactory;
    }

    /// <summary>
    /// A client is requested from the factory on every call. The name must match a registration for
    /// its base address and handler settings to apply.
    /// </summary>
    private HttpClient CreateClient() => _httpClientFactory.CreateClient("MissionHubShare");

    /// <summary>
    /// Serialises with System.Text.Json default options, so anonymous-object property names go out
    /// exactly as written, for example Permissions and MissionId in PascalCase.
    /// </summary>
    private static StringContent ToJsonContent(object body) =>
        new StringContent(System.Text.Json.JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");

    /// <summary>
    /// The status stays at 200 whatever success says. Because the envelope is written with
    /// Newtonsoft, a payload parsed in ForwardResponse is embedded as nested JSON rather than as an
    /// escaped string.
    /// </summary>
    private static ContentResult EnvelopeResult(bool success, object? content) =>
        new ContentResult
        {
            Content = JsonConvert.SerializeObject(new { success, content }),
            ContentType = "application/json",
            StatusCode = 200
        };

    private static async Task<IActionResult> ForwardResponse(HttpResponseMessage response)
    {
        var body = await response.Content.ReadAsStringAsync();
        // A non-success upstream status keeps its body as a plain string and drops the status
        // code. For example, a 404 with body "not found" becomes {"success":false,"content":"not
        // found"}.
        if (!response.IsSuccessStatusCode)
            return EnvelopeResult(false, body);

        // On success the body is parsed, so valid JSON such as {"id":1} is nested as an object. A
        // body that is not JSON, such as plain text, makes the parse throw and is returned as a
        // string with success still true.
        try
        {
            var parsed = JsonConvert.DeserializeObject(body);
            return EnvelopeResult(true, parsed);
        }
        catch
        {
            return EnvelopeResult(true, body);
        }
    }

    /// <summary>
    /// Only the exception message is sent back; the exception type and stack trace are not
    /// included.
    /// </summary>
    private static IActionResult ExceptionResult(Exception ex) =>
        EnvelopeResult(false, ex.Message);
    #region Connection 


    [HttpGet("connections")]
    public async Task<IActionResult> GetConnection()
    {

        try
        {
            var client = CreateClient();
            using var response = await client.GetAsync("connections");
            return await ForwardResponse(response);
        }
        catch (Exception ex)
        {
            return ExceptionResult(ex);
        }
    }

    [HttpPut("editPermissions")]
    public async Task<IActionResult> EditPermissions([FromBody] EditContract contract)
    {
        try
        {
            // Uri.EscapeDataString leaves dots unescaped, so a partner id of "." or ".." would
            // form a dot segment that URI path resolution removes, sending the request to a
            // different path. These two values are refused before the URL is built. A null id
            // makes EscapeDataString throw, and the catch turns that into a failure envelope.
            if (contract.PartnerNodeId == "." || contract.PartnerNodeId == "..")
                return EnvelopeResult(false, "Invalid partner node id.");
            // ConnectionId is a Guid and needs no escaping. Only the free-text partner id is
            // escaped; for example, "a/b" becomes "a%2Fb" and stays a single path segment.
            var url = $"connections/{contract.ConnectionId}/partners/{Uri.EscapeDataString(contract.PartnerNodeId)}/permissions";
            // Only the permission map goes in the body, because the ids travel in the path. Since
            // Permissions defaults to an empty dictionary, a request without it sends an empty
            // map.
            var content = ToJsonContent(new
            {
                Permissions = contract.Permissions
            });

            var client = CreateClient();
            using var response = await client.PutAsync(url, content);
            return await ForwardResponse(response);
        }
        catch (Exception ex)
        {
            return ExceptionResult(ex);
        }
    }

    [HttpPost("export")]
    public async Task<IActionResult> ExportConnection([FromBody] ExportConnectionRequest contract)
    {
        try
        {
            var content = ToJsonContent(new
            {
                contract.MissionId,
                contract.Name,
                contract.FormatedPermissions
            });

            var client = CreateClient();
            using var response = await client.PostAsync("connections/export", content);
            return await ForwardResponse(response);
        }
        catch (Exception ex)
        {
            return ExceptionResult(ex);
        }
    }

    [HttpPost("import")]
    public async Task<IActionResult> ImportConnection([FromBody] ExportConnectionRequestContract contract)
    {
        try
        {
            // AddQueryString skips entries whose value is null, so a missing DepartmentId or
            // UserId leaves that parameter out. With only DepartmentId set, the path becomes
            // connections/import?targetDepartmentId=<guid>.
            var queryParams = new Dictionary<string, string?>
            {
                ["targetDepartmentId"] = contract.DepartmentId?.ToString(),
                ["targetUserId"] = contract.UserId?.ToString()
            };
            var url = Microsoft.AspNetCore.WebUtilities.QueryHelpers.AddQueryString("connections/import", queryParams);

            // Contract already holds serialised JSON text and is forwarded verbatim, without being
            // parsed on this side. If it is null, the StringContent constructor throws, and the
            // catch reports that as a failure envelope.
            var content = new StringContent(contract.Contract, Encoding.UTF8, "application/json");

            var client = CreateClient();
            using var response = await client.PostAsync(url, content);
            return await ForwardResponse(response);
        }
        catch (Exception ex)
        {
            return ExceptionResult(ex);
        }
    }

    [HttpPost("deletePartnerConnection")]
    public async Task<IActionResult> DeletePartnerConnection([FromBody] DeletePartnerConnectionContract contract)
    {
        try
        {
            if (contract.PartnerNodeId == "." || contract.PartnerNodeId == "..")
                return EnvelopeResult(false, "Invalid partner node id.");
            var url = $"connections/{contract.ConnectionId}/partners/{Uri.EscapeDataString(contract.PartnerNodeId)}";

            using var client = CreateClient();
            using var request = new HttpRequestMessage(HttpMethod.Delete, url);
            using var response = await client.SendAsync(request);
            return await ForwardResponse(response);
        }
        catch (Exception ex)
        {
            return ExceptionResult(ex);
        }
    }

    [HttpPost("deleteConnection")]
    public async Task<IActionResult> DeleteConnection([FromBody] DeleteConnectionContract contract)
    {
        try
        {
            var url = $"connections/{contract.ConnectionId}";

            using var client = CreateClient();
            using var request = new HttpRequestMessage(HttpMethod.Delete, url);
            using var response = await client.SendAsync(request);
            return await ForwardResponse(response);
        }
        catch (Exception ex)
        {
            return ExceptionResult(ex);
        }
    }

    [HttpPost("disconnectPartner")]
    public async Task<IActionResult> DisconnectPartner([FromBody] DeletePartnerConnectionContract contract)
    {
        try
        {
            if (contract.PartnerNodeId == "." || contract.PartnerNodeId == "..")
                return EnvelopeResult(false, "Invalid partner node id.");
            var url = $"connections/{contract.ConnectionId}/partners/{Uri.EscapeDataString(contract.PartnerNodeId)}/disconnect";

            var client = CreateClient();
            // The disconnect call carries no body because the connection and partner are named
            // entirely in the path. RejectConnection below works the same way.
            using var response = await client.PostAsync(url, content: null);
            return await ForwardResponse(response);
        }
        catch (Exception ex)
        {
            return ExceptionResult(ex);
        }
    }

    [HttpPost("rejectConnection")]
    public async Task<IActionResult> RejectConnection([FromBody] DeleteConnectionContract contract)
    {
        try
        {
            var url = $"connections/{contract.ConnectionId}/reject";

            var client = CreateClient();
            using var response = await client.PostAsync(url, content: null);
            return await ForwardResponse(response);
        }
        catch (Exception ex)
        {
            return ExceptionResult(ex);
        }
    }

    #endregion
    public class DeleteConnectionContract
    {
        public Guid ConnectionId { get; set; }
    }

    /// <summary>
    /// This contract is shared by DeletePartnerConnection and DisconnectPartner. PartnerNodeId is a
    /// free string, so both actions apply the dot-segment check to it.
    /// </summary>
    public class DeletePartnerConnectionContract
    {
        public Guid ConnectionId { get; set; }
        public string PartnerNodeId { get; set; }
    }

    public class ExportConnectionRequest
    {
        public Guid MissionId { get; set; }
        public string Name { get; set; } = string.Empty;
        public Dictionary<string, List<string>> FormatedPermissions { get; set; } = new Dictionary<string, List<string>>();
        public Guid? DepartmentId { get; set; }
    }

    /// <summary>
    /// ImportConnection binds this contract: Contract is the raw JSON body to send, and
    /// DepartmentId and UserId become the optional query parameters.
    /// </summary>
    public class ExportConnectionRequestContract
    {
        public string Contract { get; set; }
        public Guid? DepartmentId { get; set; }
        public Guid? UserId { get; set; }
    }


    public class EditContract
    {

    public Guid ConnectionId { get; set; }
    public string PartnerNodeId { get; set; }

    public Dictionary<string, List<string>> Permissions { get; set; } = new Dictionary<string, List<string>>();
}
}
