/*
 * Integration tests of the LastReading endpoints and repository, running the whole application
 * through WebApplicationFactory. Stations are written to PostgreSQL with TestData and readings to
 * MongoDB through the driver. The tests check the readings joined to each station, the one-hour
 * activity flag, filtering by organization or device, and that a second flowmeter write replaces
 * the first.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using MongoDB.Driver;
using MonitoringStation.Data;
using MonitoringStation.Models.Mongo;
using MonitoringStation.Repository;

namespace MonitoringStation.Tests;

// Two organizations: the first with a fresh and a two-hour-old AWLR reading and a flowmeter reading,
// the second with one AWLR reading. The readings go to the MongoDB stand-in through the driver.
public class LastReadingFixture : WebApplicationFactory<Program>, IAsyncLifetime
{
    /// <summary>
    /// Fresh organization codes per fixture keep these rows apart from other tests; the device ids
    /// below are derived from them.
    /// </summary>
    public string OrgCode { get; } = TestData.NewCode();
    public string OtherCode { get; } = TestData.NewCode();
    public string Fresh => OrgCode + "-FRESH";
    public string Stale => OrgCode + "-STALE";
    public string Flowmeter => OrgCode + "-FM";
    public string Other => OtherCode + "-AWLR";

    /// <summary>
    /// Resolves the application's own IMongoClient and the database name the repository uses, so
    /// the inserted readings are the ones the endpoints read.
    /// </summary>
    public IMongoDatabase Database => Services.GetRequiredService<IMongoClient>().GetDatabase("ralnora");

    public async Task InitializeAsync()
    {
        await TestData.AddStation(this, OrgCode, "AWLR", Fresh);
        await TestData.AddStation(this, OrgCode, "AWLR", Stale);
        await TestData.AddStation(this, OrgCode, "FLOWMETER", Flowmeter);
        await TestData.AddStation(this, OtherCode, "AWLR", Other);
        // Stale is two hours old, past the one-hour window, so its station must report
        // deviceStatus false while Fresh reports true.
        await Database.GetCollection<AwlrLastReading>("awlr_last_readings").InsertManyAsync(new[]
        {
            new AwlrLastReading { DeviceId = Fresh, ReadingAt = DateTime.UtcNow, WaterLevel = 1.25m, WarningStatus = 2 },
            new AwlrLastReading { DeviceId = Stale, ReadingAt = DateTime.UtcNow.AddHours(-2), WaterLevel = 0.5m },
            new AwlrLastReading { DeviceId = Other, ReadingAt = DateTime.UtcNow, WaterLevel = 3m },
        });
        await Database.GetCollection<FlowmeterLastReading>("flow_meter_last_readings")
            .InsertOneAsync(new FlowmeterLastReading { DeviceId = Flowmeter, ReadingAtUtc = DateTime.UtcNow, FlowRate = 4.5m });
    }

    /// <summary>
    /// Nothing is removed after the run; the unique codes keep leftovers from matching later runs.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => Task.CompletedTask;
}

public class LastReadingTests : IClassFixture<LastReadingFixture>
{
    private readonly LastReadingFixture _fixture;

    public LastReadingTests(LastReadingFixture fixture)
    {
        _fixture = fixture;
    }

    /// <summary>
    /// Single throws when the device is absent or listed twice, so each lookup also checks that a
    /// station appears exactly once.
    /// </summary>
    private static JsonElement Station(JsonElement data, string deviceId) =>
        data.EnumerateArray().Single(x => x.GetProperty("deviceId").GetString() == deviceId);

    [Fact]
    public async Task AllJoinsEachStationToItsReadings()
    {
        // No Authorization header is set, so this route must answer 200 without credentials;
        // TestData.Data asserts the status.
        var data = await TestData.Data(await _fixture.CreateClient().GetAsync("/LastReading/all"));

        var fresh = Station(data, _fixture.Fresh);
        Assert.True(fresh.GetProperty("deviceStatus").GetBoolean());
        Assert.Equal(1.25, fresh.GetProperty("awlrLastReading").GetProperty("waterLevel").GetDouble());
        Assert.Equal("2", fresh.GetProperty("awlrLastReading").GetProperty("warningStatus").GetString());
        var stale = Station(data, _fixture.Stale);
        Assert.False(stale.GetProperty("deviceStatus").GetBoolean());
        Assert.Equal(0.5, stale.GetProperty("awlrLastReading").GetProperty("waterLevel").GetDouble());
        var flowmeter = Station(data, _fixture.Flowmeter);
        Assert.Equal(4.5m, flowmeter.GetProperty("flowmeterLastReading").GetProperty("flowRate").GetDecimal());
        // A flowmeter station still carries an awlrLastReading property, holding null.
        Assert.Equal(JsonValueKind.Null, flowmeter.GetProperty("awlrLastReading").ValueKind);
    }

    [Fact]
    public async Task OrganizationGivesOnlyItsStations()
    {
        var client = _fixture.CreateClient();
        client.DefaultRequestHeaders.Authorization = TestData.Credentials();

        var data = await TestData.Data(await client.GetAsync($"/LastReading/Organization/{_fixture.OrgCode}"));

        // Both sides are sorted, so the check ignores response order but requires exactly the
        // three OrgCode devices and not Other.
        var devices = data.EnumerateArray().Select(x => x.GetProperty("deviceId").GetString()).Order();
        Assert.Equal(new[] { _fixture.Fresh, _fixture.Flowmeter, _fixture.Stale }.Order(), devices);
        Assert.Equal(4.5m, Station(data, _fixture.Flowmeter).GetProperty("flowmeterLastReading").GetProperty("flowRate").GetDecimal());
    }

    [Fact]
    public async Task DeviceGivesItsStationOrNull()
    {
        var client = _fixture.CreateClient();
        client.DefaultRequestHeaders.Authorization = TestData.Credentials();

        var data = await TestData.Data(await client.GetAsync($"/LastReading/Device/{_fixture.Other}"));
        // An unknown device gives 200 with data null, not a 404.
        var unknown = await TestData.Data(await client.GetAsync($"/LastReading/Device/{TestData.NewCode()}"));
        var flowmeter = await TestData.Data(await client.GetAsync($"/LastReading/Device/{_fixture.Flowmeter}"));

        Assert.Equal(_fixture.OtherCode, data.GetProperty("organizationCode").GetString());
        Assert.True(data.GetProperty("deviceStatus").GetBoolean());
        // The reading was stored as 3m and comes back as the double 3.
        Assert.Equal(3, data.GetProperty("awlrLastReading").GetProperty("waterLevel").GetDouble());
        Assert.Equal(JsonValueKind.Null, unknown.ValueKind);
        Assert.Equal(4.5m, flowmeter.GetProperty("flowmeterLastReading").GetProperty("flowRate").GetDecimal());
    }

    [Fact]
    public async Task UpsertTwiceLeavesOneDocumentWithTheSecondValues()
    {
        using var scope = _fixture.Services.CreateScope();
        // The cast to the concrete class throws if the container registers another implementation
        // of the interface.
        var repository = (LastReadingMongoDbRepository)scope.ServiceProvider.GetRequiredService<ILastReadingMongoDbRepository>();
        var deviceId = TestData.NewCode();

        // Two writes for one device, FlowRate 1 then 2, must leave a single document holding 2.
        await repository.CreateFLOWMETERLastReading(new Models.LastReading.FlowmeterLastReading { DeviceId = deviceId, FlowRate = 1 });
        await repository.CreateFLOWMETERLastReading(new Models.LastReading.FlowmeterLastReading { DeviceId = deviceId, FlowRate = 2 });

        var stored = await new MongoDbContext(_fixture.Database).FlowmeterLastReading.Find(x => x.DeviceId == deviceId).ToListAsync();
        Assert.Equal(2, Assert.Single(stored).FlowRate);
    }
}
