using System;
using System.Net.Http;

namespace DRALEVIA.Tests
{
    /// <summary>The running site that scripts/test.sh starts.</summary>
    public static class Site
    {
        public static readonly string Url = (Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080").TrimEnd('/');

        public static HttpClient NewClient() =>
            new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = true }) { BaseAddress = new Uri(Url) };
    }
}
