/*
 * Helpers that put stations straight into PostgreSQL, build Basic credentials from the configured
 * user and unwrap the "data" field of a response.
 */
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using Dapper;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MonitoringStation.Helpers;
using Npgsql;

namespace MonitoringStation.Tests;

// Rows inserted with parameters under codes of their own, so that the tests never meet.
public static class TestData
{
    /// <summary>
    /// T followed by the first 10 hex digits of a new GUID in upper case: 11 characters.
    /// </summary>
    public static string NewCode() => "T" + Guid.NewGuid().ToString("N")[..10].ToUpper();

    /// <summary>
    /// The connection is returned unopened; Dapper opens it as needed, and the caller disposes it.
    /// </summary>
    public static NpgsqlConnection Connection(WebApplicationFactory<Program> factory) =>
        new(factory.Services.GetRequiredService<IConfiguration>().GetConnectionString("DefaultConnection"));

    public static async Task<Guid> AddStation(WebApplicationFactory<Program> factory, string orgCode, string type, string deviceId)
    {
        var stationId = Guid.NewGuid();
        using var connection = Connection(factory);
        // ON CONFLICT DO NOTHING lets several stations reuse one organization and the shared TEST
        // brand; each station gets one device.
        await connection.ExecuteAsync("""
            INSERT INTO "Organizations" ("Code", "Name") VALUES (@orgCode, @orgName) ON CONFLICT DO NOTHING;
            INSERT INTO "Brands" ("Code", "Name") VALUES ('TEST', 'Test brand') ON CONFLICT DO NOTHING;
            INSERT INTO "Stations" ("Id", "OrganizationCode", "Name", "Type") VALUES (@stationId, @orgCode, @deviceId, @type);
            INSERT INTO "Devices" ("DeviceId", "StationId", "BrandCode") VALUES (@deviceId, @stationId, 'TEST');
            """, new { orgCode, orgName = "Balai " + orgCode, stationId, deviceId, type });
        return stationId;
    }

    public static AuthenticationHeaderValue Basic(string username, string password) =>
        new("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes($"{username}:{password}")));

    public static AuthenticationHeaderValue Credentials() => Basic(AppsettingHelper.Username(), AppsettingHelper.Password());

    public static async Task<JsonElement> Data(HttpResponseMessage response)
    {
        Assert.Equal(System.Net.HttpStatusCode.OK, response.StatusCode);
        // The status is asserted before parsing, so an error response fails here instead of at a
        // missing property.
        return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement.GetProperty("data");
    }
}
