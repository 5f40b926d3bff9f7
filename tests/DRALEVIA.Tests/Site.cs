using System;
using System.Net.Http;
using Xunit;

// The tests share one site and one database, and some count rows or switch site settings: run them one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
