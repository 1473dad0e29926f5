/*
 * Carries the Basic-authenticated HttpClient, slash-trimmed server base URL and configured data
 * folder path that GeoServerContextFactory.CreateAsync builds.
 */
using DomainServices.Settings.Sites;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Headers;

namespace MiviZo.GeoPORTAL
{
    public class GeoServerContext
    {
        public HttpClient Client { get; init; } = default!;
        public string BaseUrl { get; init; } = default!;
        public string DataFolderPath { get; init; } = default!;
    }
}
