/*
 * Maps a water-level last-reading document in MongoDB, adding level, sensor level, elevation,
 * debit, change and warning fields to the _CommonModel keys.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MonitoringStation.Models.Mongo
{
    [BsonIgnoreExtraElements]
    public class AwlrLastReading : _CommonModel
    {
        [BsonElement("reading_at")]
        public DateTime ReadingAt { get; set; }
        [BsonElement("water_level")]
        public decimal WaterLevel { get; set; }
        [BsonElement("water_level_sensor")]
        public decimal? WaterLevelSensor { get; set; }
        [BsonElement("water_level_elevation")]
        public decimal? WaterLevelElevation { get; set; }
        [BsonElement("debit")]
        public decimal? Debit { get; set; }
        [BsonElement("change_value")]
        public decimal? ChangeValue { get; set; }
        [BsonElement("change_status")]
        public string? ChangeStatus { get; set; }
        /// <summary>
        /// An int here but a string in the flat AwlrLastReading, so mapping between the two must
        /// convert it.
        /// </summary>
        [BsonElement("warning_status")]
        public int? WarningStatus { get; set; }
        /// <summary>
        /// The Siaga values come with each reading document and are separate from the Siaga fields
        /// held on Station and StationNew.
        /// </summary>
        [BsonElement("siaga3")]
        public decimal? Siaga3 { get; set; }
        [BsonElement("siaga2")]
        public decimal? Siaga2 { get; set; }
        [BsonElement("siaga1")]
        public decimal? Siaga1 { get; set; }

    }
}
