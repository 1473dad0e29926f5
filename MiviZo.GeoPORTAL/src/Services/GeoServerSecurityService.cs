using MiviZo.GeoPORTAL.Contracts;
using System.Net.Http.Json;
using System.Text.Json;

namespace MiviZo.GeoPORTAL.Services
{
    /// <summary>
    /// Users and roles of GeoServer's default user/group and role services, through the GeoServer REST API.
    /// </summary>
    public class GeoServerSecurityService
    {
        private readonly GeoServerContextFactory _factory;

        public GeoServerSecurityService(GeoServerContextFactory factory)
        {
            _factory = factory;
        }

        public async Task<List<GeoServerUserContract>> GetUsers()
        {
            var context = await _factory.CreateAsync();

            var result = new List<GeoServerUserContract>();
            var response = await context.Client.GetAsync($"{context.BaseUrl}/rest/security/usergroup/users.json");
            response.EnsureSuccessStatusCode();

            string json = await response.Content.ReadAsStringAsync();
            if (string.IsNullOrWhiteSpace(json) || json.TrimStart().StartsWith("<"))
                return result;

            using var doc = JsonDocument.Parse(json);
            if (!doc.RootElement.TryGetProperty("users", out var users) || users.ValueKind != JsonValueKind.Array)
                return result;

            foreach (var user in users.EnumerateArray())
            {
                result.Add(new GeoServerUserContract
                {
                    UserName = user.TryGetProperty("userName", out var name) ? name.GetString() : null,
                    Enabled = user.TryGetProperty("enabled", out var enabled) && enabled.ValueKind == JsonValueKind.True
                });
            }

            return result;
        }

        public async Task<OperationResultContract> AddUser(GeoServerUserContract userContract)
        {
            var context = await _factory.CreateAsync();

            var payload = new
            {
                user = new
                {
                    userName = userContract.UserName,
                    password = userContract.Password,
                    enabled = userContract.Enabled
                }
            };

            var response = await context.Client.PostAsync($"{context.BaseUrl}/rest/security/usergroup/users", JsonContent.Create(payload));
            if (!response.IsSuccessStatusCode)
            {
                string errorMsg = await response.Content.ReadAsStringAsync();
                return OperationResultContract.ResFail(errorMsg);
            }

            return OperationResultContract.ResSuccess();
        }

        public async Task<List<GeoServerRoleContract>> Getroles()
        {
            var context = await _factory.CreateAsync();

            var result = new List<GeoServerRoleContract>();
            var response = await context.Client.GetAsync($"{context.BaseUrl}/rest/security/roles.json");
            response.EnsureSuccessStatusCode();

            string json = await response.Content.ReadAsStringAsync();
            if (string.IsNullOrWhiteSpace(json) || json.TrimStart().StartsWith("<"))
                return result;

            using var doc = JsonDocument.Parse(json);
            if (!doc.RootElement.TryGetProperty("roles", out var roles) || roles.ValueKind != JsonValueKind.Array)
                return result;

            foreach (var role in roles.EnumerateArray())
            {
                string? name = role.ValueKind == JsonValueKind.String ? role.GetString() : null;
                if (!string.IsNullOrWhiteSpace(name))
                    result.Add(new GeoServerRoleContract { Name = name });
            }

            return result;
        }
    }
}
