using Dapper;
using MongoDB.Bson;
using MongoDB.Driver;
using Npgsql;
using MonitoringStation.Models.Mongo;
using MonitoringStation.Repository;

namespace MonitoringStation.Repository;

public partial class LastReadingMongoDbRepository : ILastReadingMongoDbRepository
{

    private readonly IMongoClient _mongoClient;
    private readonly IMongoDatabase _dbLastReading;
    private readonly string _connectionString;
    private readonly IMongoCollection<AwlrLastReading> _awlrLastReading;
    private readonly IMongoCollection<ArrLastReading> _arrLastReading;
    private readonly IMongoCollection<AwsLastReading> _awsLastReading;
    private readonly IMongoCollection<AwlrArrLastReading> _awlrArrLastReading;
    private readonly IMongoCollection<WaterQualityLastReading> _wqmsLastReading;
    private readonly IMongoCollection<FlowmeterLastReading> _fmLastReading;
    private readonly IMongoCollection<PiezometerLastReading> _piezoLastReading;
    private readonly IMongoCollection<VNotchLastReading> _vnotchLastReading;

    public LastReadingMongoDbRepository(IMongoClient mongoClient, IConfiguration configuration)
    {
        _mongoClient = mongoClient;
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
    }
}
