/*
 * Requests a nonexistent .aspx page and expects the X-AspNet-Version header, which shows ASP.NET,
 * not the front server alone, answered.
 */
using System.Linq;
using Xunit;

namespace DRALEVIA.Tests
{
    public class HostTests
    {
        [Fact]
        public void AspxAddressIsAnsweredByMonoAspNet()
        {
            using (var client = Site.NewClient())
            {
                var response = client.GetAsync("/no-such-page.aspx").Result;
                Assert.True(response.Headers.Contains("X-AspNet-Version"), "answered by nginx alone");
            }
        }
    }
}
