/*
 * Authenticates requests under the "Basic" scheme. It parses the Authorization header and decodes
 * its Base64 payload into a user name and password, then compares both with AppsettingHelper
 * before issuing a principal named after the user.
 */
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Text;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Options;
using MonitoringStation.Helpers;

namespace MonitoringStation.Services
{
    /// <summary>
    /// Checks the Basic Authorization header against the user name and password of appsettings.json.
    /// </summary>
    public class BasicAuthenticationHandler : AuthenticationHandler<AuthenticationSchemeOptions>
    {
        public const string SchemeName = "Basic";

        public BasicAuthenticationHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder)
            : base(options, logger, encoder)
        {
        }

        protected override Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            // A missing header, another scheme or a bare "Basic" gives NoResult rather than Fail,
            // so the request is just left unauthenticated; the tests see 401 without a header.
            if (!AuthenticationHeaderValue.TryParse(Request.Headers.Authorization, out var header)
                || !SchemeName.Equals(header.Scheme, StringComparison.OrdinalIgnoreCase)
                || header.Parameter is null)
            {
                return Task.FromResult(AuthenticateResult.NoResult());
            }

            string credentials;
            try
            {
                // Text that is not valid Base64 throws FormatException, which fails the request.
                credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Parameter));
            }
            catch (FormatException)
            {
                return Task.FromResult(AuthenticateResult.Fail("Invalid Authorization header"));
            }

            // The split is at the first colon, so a password may contain colons but a user name
            // cannot: "u:p:q" gives user "u" and password "p:q". With no colon at all the request
            // fails.
            var separator = credentials.IndexOf(':');
            if (separator < 0
                || credentials[..separator] != AppsettingHelper.Username()
                || credentials[(separator + 1)..] != AppsettingHelper.Password())
            {
                return Task.FromResult(AuthenticateResult.Fail("Invalid username or password"));
            }

            var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, credentials[..separator]) }, Scheme.Name);
            return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), Scheme.Name)));
        }
    }
}
