/*
 * Loads the latest reading of each monitoring device from MongoDB and the station list from
 * PostgreSQL. The constructor binds one collection handle per device kind in the "ralnora"
 * database, plus a MongoDbContext over the same database. Each private reader fetches a whole
 * collection. For AWLR, ARR, AWS and combined AWLR-ARR devices, the readers copy the documents
 * into the LastReading models and turn numbers into double; the water quality, piezometer, V-notch
 * and flowmeter readers return the documents as stored. IsDeviceActive judges activity from the
 * ReadingAt of those four mapped models.
 */
using Dapper;
using MongoDB.Bson;
using MongoDB.Driver;
using Npgsql;
using MonitoringStation.Data;
using MonitoringStation.Helpers;
using MonitoringStation.Models.Mongo;
using MonitoringStation.Repository;
using StationNew = MonitoringStation.Models.StationNew;
using AwlrLastReadingNew = MonitoringStation.Models.LastReading.AwlrLastReadingNew;
using ArrLastReadingNew = MonitoringStation.Models.LastReading.ArrLastReadingNew;
using AwsLastReadingNew = MonitoringStation.Models.LastReading.AwsLastReadingNew;
using AwlrArrLastReadingNew = MonitoringStation.Models.LastReading.AwlrArrLastReadingNew;

namespace MonitoringStation.Repository;

public partial class LastReadingMongoDbRepository : ILastReadingMongoDbRepository
{

    private readonly IMongoClient _mongoClient;
    private readonly IMongoDatabase _dbLastReading;
    /// <summary>
    /// PostgreSQL connection string from the "DefaultConnection" entry; GetAllStation opens a new
    /// connection with it on each call.
    /// </summary>
    private readonly string _connectionString;
    private readonly IMongoCollection<AwlrLastReading> _awlrLastReading;
    private readonly IMongoCollection<ArrLastReading> _arrLastReading;
    private readonly IMongoCollection<AwsLastReading> _awsLastReading;
    private readonly IMongoCollection<AwlrArrLastReading> _awlrArrLastReading;
    private readonly IMongoCollection<WaterQualityLastReading> _wqmsLastReading;
    private readonly IMongoCollection<FlowmeterLastReading> _fmLastReading;
    private readonly IMongoCollection<PiezometerLastReading> _piezoLastReading;
    private readonly IMongoCollection<VNotchLastReading> _vnotchLastReading;
    /// <summary>
    /// Wraps the same database handle as the collections above, so both see the same documents.
    /// </summary>
    private readonly MongoDbContext _dbContext;

    public LastReadingMongoDbRepository(IMongoClient mongoClient, IConfiguration configuration)
    {
        _mongoClient = mongoClient;
        // The database name is fixed here; the tests open "ralnora" too, so the readings they
        // write land in these collections.
        _dbLastReading = _mongoClient.GetDatabase("ralnora");
        _connectionString = configuration.GetConnectionString("DefaultConnection");

        _awlrLastReading = _dbLastReading.GetCollection<AwlrLastReading>("awlr_last_readings");
        _arrLastReading = _dbLastReading.GetCollection<ArrLastReading>("arr_last_readings");
        _awlrArrLastReading = _dbLastReading.GetCollection<AwlrArrLastReading>("awlr_arr_last_readings");
        _awsLastReading = _dbLastReading.GetCollection<AwsLastReading>("aws_last_readings");
        _wqmsLastReading = _dbLastReading.GetCollection<WaterQualityLastReading>("water_quality_last_readings");
        _fmLastReading = _dbLastReading.GetCollection<FlowmeterLastReading>("flow_meter_last_readings");
        _piezoLastReading = _dbLastReading.GetCollection<PiezometerLastReading>("piezometer_last_readings");
        _vnotchLastReading = _dbLastReading.GetCollection<VNotchLastReading>("vnotch_last_readings");
        _dbContext = new MongoDbContext(_dbLastReading);
    }

    private async Task<List<StationNew>> GetAllStation()
    {
        using (var connection = new NpgsqlConnection(_connectionString))
        {
            // The station query is wrapped as a subquery aliased "MvTemp". Dapper maps each row to
            // StationNew by column name, and the using block closes the connection even when the
            // query throws.
            string query = $"SELECT * FROM ({QueryHelper.MvStationQuery}) AS \"MvTemp\"";
            var result = await connection.QueryAsync<StationNew>(query);
            return result.ToList();
        }
    }

    private async Task<List<AwlrLastReadingNew>> GetAwlrLastReading()
    {
        // An always-true filter returns every document of the collection, loaded into memory at
        // once with no paging.
        var documents = await _awlrLastReading.Find(_ => true).ToListAsync();
        // WarningStatus becomes text, so a stored 2 is returned as "2", and a missing status stays
        // null instead of becoming an empty string.
        return documents.Select(x => new AwlrLastReadingNew
        {
            DeviceId = x.DeviceId,
            ReadingAt = x.ReadingAt,
            WaterLevel = (double)x.WaterLevel,
            WarningStatus = x.WarningStatus?.ToString(),
        }).ToList();
    }

    private async Task<List<ArrLastReadingNew>> GetArrLastReading()
    {
        var documents = await _arrLastReading.Find(_ => true).ToListAsync();
        return documents.Select(x => new ArrLastReadingNew
        {
            DeviceId = x.DeviceId,
            ReadingAt = x.ReadingAt,
            Rainfall = (double)x.Rainfall,
            RainfallLastHour = x.RainfallLastHour,
            IntensityLastHour = x.IntensityLastHour,
        }).ToList();
    }

    private async Task<List<AwsLastReadingNew>> GetAwsLastReading()
    {
        var documents = await _awsLastReading.Find(_ => true).ToListAsync();
        // Casting to double? keeps absent AWS values as null, where the AWLR and ARR mappers cast
        // to plain double.
        return documents.Select(x => new AwsLastReadingNew
        {
            DeviceId = x.DeviceId,
            ReadingAt = x.ReadingAt,
            Humidity = (double?)x.Humidity,
            HumidityStatus = x.HumidityStatus,
            Rainfall = (double?)x.Rainfall,
            Pressure = (double?)x.Pressure,
            SolarRadiation = (double?)x.SolarRadiation,
            Temperature = (double?)x.Temperature,
            WindDirection = (double?)x.WindDirection,
            WindDirectionStatus = x.WindDirectionStatus,
            WindSpeed = (double?)x.WindSpeed,
            Evaporation = (double?)x.Evaporation,
        }).ToList();
    }

    private async Task<List<AwlrArrLastReadingNew>> GetAwlrArrLastReading()
    {
        var documents = await _awlrArrLastReading.Find(_ => true).ToListAsync();
        return documents.Select(x => new AwlrArrLastReadingNew
        {
            DeviceId = x.DeviceId,
            ReadingAt = x.ReadingAt,
            WaterLevel = (double)x.WaterLevel,
            WarningStatus = x.WarningStatus?.ToString(),
            Rainfall = (double)x.Rainfall,
            RainfallLastHour = x.RainfallLastHour,
            IntensityLastHour = x.IntensityLastHour,
        }).ToList();
    }

    /// <summary>
    /// These four readers return the stored documents unmapped, so IsDeviceActive falls to its
    /// default arm for them.
    /// </summary>
    private Task<List<WaterQualityLastReading>> GetWqmsLastReading() => _wqmsLastReading.Find(_ => true).ToListAsync();

    private Task<List<PiezometerLastReading>> GetPiezometerLastReading() => _piezoLastReading.Find(_ => true).ToListAsync();

    private Task<List<VNotchLastReading>> GetVnotchLastReading() => _vnotchLastReading.Find(_ => true).ToListAsync();

    private Task<List<FlowmeterLastReading>> GetFlowmeterLastReading() => _fmLastReading.Find(_ => true).ToListAsync();

    // A device is active when its last reading lies no more than one hour before now. The driver
    // hands dates back in UTC, so both sides are compared in UTC.
    private static bool IsDeviceActive(DateTime now, object reading)
    {
        // Only the four mapped models give a ReadingAt here; any other object, null included,
        // gives null and so counts as inactive.
        DateTime? readingAt = reading switch
        {
            AwlrLastReadingNew awlr => awlr.ReadingAt,
            ArrLastReadingNew arr => arr.ReadingAt,
            AwsLastReadingNew aws => aws.ReadingAt,
            AwlrArrLastReadingNew awlrArr => awlrArr.ReadingAt,
            _ => null,
        };
        // ToUniversalTime leaves Utc values unchanged and treats Unspecified ones as local time.
        // The difference is negative for a reading dated ahead of now, which still counts as
        // active. Example: a reading 59 minutes old gives true, and a reading two hours old gives
        // false, as with the stale device in the tests.
        return readingAt.HasValue && now.ToUniversalTime() - readingAt.Value.ToUniversalTime() <= TimeSpan.FromHours(1);
    }
}
