using System.IO.Compression;
using System.Net;
using System.Net.Http.Json;
using DomainServices.Contracts.Administration.Logs;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.Admin;

namespace Backend.Tests.Host;

/// <summary>
/// The started program logs through its shipped NLog config: a client error posted to it lands in the log
/// database, and the logs controller exports it.
/// </summary>
[Collection(HostCollection.Name)]
public class ClientErrorLogTests(HostFixture host)
{
    [Fact]
    public async Task Posted_client_error_is_in_the_logs_exported_for_today()
    {
        var message = "Map layer failed " + Guid.NewGuid();
        using (var client = new HttpClient { BaseAddress = host.BaseAddress })
        {
            var posted = await client.PostAsJsonAsync("/api/client-error/log", new { Message = message, URL = "http://127.0.0.1/map", Line = 12, Column = 4 });
            Assert.Equal(HttpStatusCode.OK, posted.StatusCode);
        }

        using var scope = host.WebHost.Services.CreateScope();
        var today = DateTime.UtcNow.Date;
        var export = await ActivatorUtilities.CreateInstance<LogsController>(scope.ServiceProvider)
            .GenerateZippedLogs(new RequestForLogsExportContract { DateFrom = today, DateTo = today, IsErrorEnabled = true });

        using var zip = new ZipArchive(Assert.IsType<FileStreamResult>(export).FileStream);
        var entry = Assert.Single(zip.Entries, e => e.Name == $"{today:yyyy-MM-dd}_client_error.log");
        using var reader = new StreamReader(entry.Open());
        Assert.Contains(message, await reader.ReadToEndAsync());
    }
}
