using System.Net.Http.Json;
using System.Text.Json;

namespace MiviZo.GeoPORTAL.GeoServerServices
{
    /// <summary>
    /// GeoServer workspaces, through the GeoServer REST API.
    /// </summary>
    public class WorkspaceService
    {
        private readonly GeoServerContextFactory _factory;

        public WorkspaceService(GeoServerContextFactory factory)
        {
            _factory = factory;
        }

        public async Task<List<string>> GetWorkspaces()
        {
            var context = await _factory.CreateAsync();

            var result = new List<string>();
            var response = await context.Client.GetAsync($"{context.BaseUrl}/rest/workspaces.json");
            response.EnsureSuccessStatusCode();

            string json = await response.Content.ReadAsStringAsync();
            if (string.IsNullOrWhiteSpace(json) || json.TrimStart().StartsWith("<"))
                return result;

            using var doc = JsonDocument.Parse(json);
            // With no workspace GeoServer answers {"workspaces": ""}.
            if (!doc.RootElement.TryGetProperty("workspaces", out var workspacesNode) ||
                workspacesNode.ValueKind != JsonValueKind.Object ||
                !workspacesNode.TryGetProperty("workspace", out var workspaces) ||
                workspaces.ValueKind != JsonValueKind.Array)
                return result;

            foreach (var workspace in workspaces.EnumerateArray())
            {
                string? name = workspace.TryGetProperty("name", out var nameProp) ? nameProp.GetString() : null;
                if (!string.IsNullOrWhiteSpace(name))
                    result.Add(name);
            }

            return result;
        }

        /// <summary>
        /// Creates the workspace unless it exists already.
        /// </summary>
        public async Task CreateWorkspace(string name)
        {
            if (await WorkspaceExists(name))
                return;

            var context = await _factory.CreateAsync();
            var response = await context.Client.PostAsync(
                $"{context.BaseUrl}/rest/workspaces",
                JsonContent.Create(new { workspace = new { name } }));

            if (!response.IsSuccessStatusCode)
            {
                string errorMsg = await response.Content.ReadAsStringAsync();
                throw new InvalidOperationException($"Failed to create workspace {name}: {errorMsg}");
            }
        }

        public async Task UpdateWorkspace(string name, string newName)
        {
            var context = await _factory.CreateAsync();
            var response = await context.Client.PutAsync(
                $"{context.BaseUrl}/rest/workspaces/{name}",
                JsonContent.Create(new { workspace = new { name = newName } }));

            if (!response.IsSuccessStatusCode)
            {
                string errorMsg = await response.Content.ReadAsStringAsync();
                throw new InvalidOperationException($"Failed to rename workspace {name}: {errorMsg}");
            }
        }

        public async Task<bool> WorkspaceExists(string name)
        {
            var context = await _factory.CreateAsync();
            var response = await context.Client.GetAsync($"{context.BaseUrl}/rest/workspaces/{name}.json");
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Deletes the workspaces with everything in them; names that do not exist are skipped.
        /// </summary>
        public async Task DeleteWorkspaces(List<string> names)
        {
            var context = await _factory.CreateAsync();

            foreach (var name in names)
            {
                var response = await context.Client.DeleteAsync($"{context.BaseUrl}/rest/workspaces/{name}?recurse=true");
                if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                    continue;

                response.EnsureSuccessStatusCode();
            }
        }
    }
}
