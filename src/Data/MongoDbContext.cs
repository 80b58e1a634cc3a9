/*
 * Binds seven typed Mongo collections, one per sensor kind of last reading, to fixed collection
 * names in the database given to the constructor. Repository code uses these properties to insert
 * and replace documents, so each property only ever points at the collection named here.
 */
using MongoDB.Driver;
using MonitoringStation.Models.LastReading;

namespace MonitoringStation.Data
{
    /// <summary>
    /// The collections of flat last readings that the Create...LastReading upserts write. They sit in
    /// the same database as the Mongo documents, under names of their own.
    /// </summary>
    public class MongoDbContext
    {
        /// <summary>
        /// Resolves every collection handle once from the supplied database. Getting a handle does
        /// not create the collection on the server; that happens on the first write.
        /// </summary>
        public MongoDbContext(IMongoDatabase database)
        {
            ArrLastReading = database.GetCollection<ArrLastReadingNew>("arr_last_readings_new");
            AwsLastReading = database.GetCollection<AwsLastReadingNew>("aws_last_readings_new");
            AwlrArrLastReading = database.GetCollection<AwlrArrLastReadingNew>("awlr_arr_last_readings_new");
            WqmsLastReading = database.GetCollection<WaterQualityLastReading>("water_quality_last_readings_new");
            FlowmeterLastReading = database.GetCollection<FlowmeterLastReading>("flow_meter_last_readings_new");
            PiezometerLastReading = database.GetCollection<PiezometerLastReading>("piezometer_last_readings_new");
            VNotchLastReading = database.GetCollection<VNotchLastReading>("vnotch_last_readings_new");
        }

        /// <summary>
        /// Each property is get-only and set in the constructor, so a context keeps the same
        /// handles for its whole lifetime.
        /// </summary>
        public IMongoCollection<ArrLastReadingNew> ArrLastReading { get; }
        public IMongoCollection<AwsLastReadingNew> AwsLastReading { get; }
        public IMongoCollection<AwlrArrLastReadingNew> AwlrArrLastReading { get; }
        public IMongoCollection<WaterQualityLastReading> WqmsLastReading { get; }
        public IMongoCollection<FlowmeterLastReading> FlowmeterLastReading { get; }
        public IMongoCollection<PiezometerLastReading> PiezometerLastReading { get; }
        public IMongoCollection<VNotchLastReading> VNotchLastReading { get; }
    }
}
