/*
 * Maps a V-notch last-reading document in MongoDB, with the piezometer's fields plus a nullable
 * debit value.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MonitoringStation.Models.Mongo
{
    [BsonIgnoreExtraElements]
    public class VNotchLastReading : _CommonModel
    {
        [BsonElement("reading_at")]
        public DateTime ReadingAt { get; set; }
        /// <summary>
        /// Non-nullable decimal, so it holds 0 unless the document supplies water_level.
        /// </summary>
        [BsonElement("water_level")]
        public decimal WaterLevel { get; set; }
        [BsonElement("water_level_sensor")]
        public decimal? WaterLevelSensor { get; set; }
        [BsonElement("debit")]
        public decimal? Debit { get; set; }
        [BsonElement("change_value")]
        public decimal? ChangeValue { get; set; }
        [BsonElement("change_status")]
        public string? ChangeStatus { get; set; }

    }
}
