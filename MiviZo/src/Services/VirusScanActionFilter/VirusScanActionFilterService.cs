/*
 * Scans uploaded form files for viruses before an MVC action runs. Requests without files, or with
 * scanning turned off in site settings, go straight to the action. Otherwise each file is scanned
 * in turn. The first infected file stops the request with a 400 naming the file and threat. The
 * header is added and the action runs only when every file passes.
 */
using System.Threading.Tasks;
using DomainServices.Interfaces.Administration.VirusScanner;
using DomainServices.Settings.Sites;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace MiviZo.Services.VirusScanActionFilter
{
    public class VirusScanActionFilterService : IVirusScanActionFilter
    {
        private readonly IVirusScanner virusScanner;
        private readonly ISiteSettingsProvider siteSettingsProvider;

        public VirusScanActionFilterService(IVirusScanner virusScanner, ISiteSettingsProvider siteSettingsProvider)
        {
            this.virusScanner = virusScanner;
            this.siteSettingsProvider = siteSettingsProvider;
        }

        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            // Checking the content type first means Form is only read for form bodies, since
            // reading it otherwise throws.
            if (!context.HttpContext.Request.HasFormContentType || context.HttpContext.Request.Form.Files.Count == 0)
            {
                await next();

                return;
            }

            var enableVirusScan = await siteSettingsProvider.GetValueAsync<bool>(settings => settings.EnableVirusScanSetting);

            if (!enableVirusScan)
            {
                await next();

                return;
            }


            foreach (var file in context.HttpContext.Request.Form.Files)
            {
                using (var stream = file.OpenReadStream())
                {
                    // Passing RequestAborted lets a client disconnect cancel a long scan.
                    var scanResult = await virusScanner.ScanAsync(stream, file.FileName, context.HttpContext.RequestAborted);

                    if (!scanResult.IsClean)
                    {
                        context.Result = new BadRequestObjectResult(new
                        {
                            message = "Virus detected in uploaded file.",
                            fileName = file.FileName,
                            threat = scanResult.ThreatName
                        });
                        // Returning without calling next leaves context.Result as the response and
                        // skips any remaining files.
                        return;
                    }
                }
            }

            context.HttpContext.Response.Headers["VirusScanFilter"] = "success";

            await next();
        }
    }

}
