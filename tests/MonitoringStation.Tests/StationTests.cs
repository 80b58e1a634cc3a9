/*
 * Integration tests of the Station endpoints, IReadingRepository.GetLastReading and the
 * credentials guarding the LastReading routes. Each test adds its own rows to PostgreSQL under new
 * codes through TestData. It then checks the JSON data or status code of a request, or the
 * repository result directly.
 */
using System.Net;
using Dapper;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using MonitoringStation.Helpers;
using MonitoringStation.Models;
using MonitoringStation.Repository;

namespace MonitoringStation.Tests;

/// <summary>
/// One application instance is shared by all tests of this class.
/// </summary>
public class StationTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public StationTests(WebApplicationFactory<Program> factory)
    {
        _factory = factory;
    }

    [Fact]
    public async Task HomeShowsThePage()
    {
        var page = await _factory.CreateClient().GetStringAsync("/");

        Assert.Contains("Monitoring Station", page);
    }

    [Fact]
    public async Task AllStationsHoldANewStation()
    {
        var orgCode = TestData.NewCode();
        var stationId = await TestData.AddStation(_factory, orgCode, "AWLR", orgCode + "-1");

        var data = await TestData.Data(await _factory.CreateClient().GetAsync("/Station/All"));

        var station = data.EnumerateArray().Single(x => x.GetProperty("id").GetGuid() == stationId);
        // balaiName comes from the organization name, which AddStation sets to "Balai " plus the
        // code.
        Assert.Equal("Balai " + orgCode, station.GetProperty("balaiName").GetString());
        Assert.Equal("AWLR", station.GetProperty("stationType").GetString());
    }

    [Fact]
    public async Task StationsOfAnOrganizationGivenInLowerCase()
    {
        var orgCode = TestData.NewCode();
        var stationId = await TestData.AddStation(_factory, orgCode, "ARR", orgCode + "-1");
        // The second station belongs to another organization although its device id starts with
        // orgCode, so only the first may be listed.
        await TestData.AddStation(_factory, TestData.NewCode(), "ARR", orgCode + "-2");

        // The code is sent in lower case, so the lookup must ignore case.
        var data = await TestData.Data(await _factory.CreateClient().GetAsync($"/Station/Organization/{orgCode.ToLower()}"));

        Assert.Equal(stationId, Assert.Single(data.EnumerateArray()).GetProperty("id").GetGuid());
    }

    [Fact]
    public async Task StationByIdAndBadRequestForTheEmptyId()
    {
        var orgCode = TestData.NewCode();
        var stationId = await TestData.AddStation(_factory, orgCode, "AWS", orgCode + "-1");
        var client = _factory.CreateClient();

        var data = await TestData.Data(await client.GetAsync($"/Station/{stationId}"));
        // Guid.Empty must give 400 even though it parses as a valid GUID.
        var empty = await client.GetAsync($"/Station/{Guid.Empty}");

        Assert.Equal(orgCode + "-1", data.GetProperty("deviceId").GetString());
        Assert.Equal(HttpStatusCode.BadRequest, empty.StatusCode);
    }

    [Fact]
    public async Task LastReadingRowsOfOneKindAndOneOrganization()
    {
        var orgCode = TestData.NewCode();
        var otherCode = TestData.NewCode();
        var awlr = await TestData.AddStation(_factory, orgCode, "AWLR", orgCode + "-1");
        var otherAwlr = await TestData.AddStation(_factory, otherCode, "AWLR", otherCode + "-1");
        var arr = await TestData.AddStation(_factory, orgCode, "ARR", orgCode + "-2");
        using (var connection = TestData.Connection(_factory))
        {
            // Rows go straight into the last-reading tables: AWLR rows for both organizations and
            // one ARR row, so a correct query has to filter by both kind and organization.
            await connection.ExecuteAsync("""
                INSERT INTO "AwlrLastReadings" ("StationId", "DeviceId", "ReadingAt", "WaterLevel") VALUES (@awlr, 'A', now(), 1.5), (@otherAwlr, 'B', now(), 2.5);
                INSERT INTO "ArrLastReadings" ("StationId", "DeviceId", "ReadingAt", "Rainfall") VALUES (@arr, 'C', now(), 3.5);
                """, new { awlr, otherAwlr, arr });
        }
        using var scope = _factory.Services.CreateScope();
        var repository = scope.ServiceProvider.GetRequiredService<IReadingRepository>();

        // GetLastReading returns an object. For "awlr" it must hold AwlrLastReading rows, matched
        // from a lower-case kind and organization code.
        var rows = (IEnumerable<AwlrLastReading>)await repository.GetLastReading("awlr", orgCode.ToLower());

        var row = Assert.Single(rows);
        Assert.Equal(awlr, row.StationId);
        Assert.Equal(1.5, row.WaterLevel);
        Assert.Equal("Balai " + orgCode, row.BalaiName);
        // A null kind or an unhandled kind such as "FLOWMETER" gives an empty string instead of
        // rows.
        Assert.Equal("", await repository.GetLastReading(null!, orgCode));
        Assert.Equal("", await repository.GetLastReading("FLOWMETER", orgCode));
    }

    [Fact]
    public async Task LastReadingOfAnOrganizationNeedsTheCredentials()
    {
        var client = _factory.CreateClient();
        var without = await client.GetAsync("/LastReading/Organization/BWS1");
        // The right user name with a wrong password must be refused just like a missing header.
        client.DefaultRequestHeaders.Authorization = TestData.Basic(AppsettingHelper.Username(), "wrong");
        var wrong = await client.GetAsync("/LastReading/Organization/BWS1");

        Assert.Equal(HttpStatusCode.Unauthorized, without.StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, wrong.StatusCode);
        client.DefaultRequestHeaders.Authorization = TestData.Credentials();
        // Each of 100 repeated requests with good credentials must return 200; the Device route
        // answers 200 even for an unknown device.
        for (var i = 0; i < 100; i++)
        {
            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/LastReading/Device/BWS1")).StatusCode);
        }
    }
}
