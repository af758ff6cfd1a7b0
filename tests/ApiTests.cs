/*
 * Tests Api.LoginAsync against a local HttpListener that plays the login backend. The listener
 * answers 200 only to a form-encoded POST to /login with the known credentials, so the first call
 * passes and the second must raise HttpRequestException mentioning 401.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace supervisionUI.Tests
{
    public class ApiTests
    {
        [Fact]
        public async Task LoginAsyncPassesForAKnownAccountAndThrowsOn401()
        {
            // Binding to port 0 makes the OS choose a free port, which is read back and released
            // for the HttpListener.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var baseUrl = $"http://localhost:{port}/";
            using var listener = new HttpListener();
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            var backend = Task.Run(async () =>
            {
                // Exactly two requests are served, one per LoginAsync call below.
                for (var i = 0; i < 2; i++)
                {
                    var context = await listener.GetContextAsync();
                    var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // The username's @ arrives form-encoded as %40; any other method, path or body
                    // gets 401.
                    var known = context.Request.HttpMethod == "POST" && context.Request.Url!.AbsolutePath == "/login"
                        && body == "username=user%40example.com&password=secret";
                    context.Response.StatusCode = known ? 200 : 401;
                    context.Response.Close();
                }
            });
            var api = new Api.Api(baseUrl);

            await api.LoginAsync("user@example.com", "secret");
            var error = await Assert.ThrowsAsync<HttpRequestException>(() => api.LoginAsync("user@example.com", "wrong"));

            Assert.Contains("401", error.Message);
            // Awaiting the backend lets an exception inside the listener loop fail the test.
            await backend;
        }
    }
}
