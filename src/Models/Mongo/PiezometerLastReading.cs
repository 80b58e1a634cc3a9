/*
 * Maps a piezometer last-reading document in MongoDB; WaterLevel is non-nullable, while sensor
 * level and change fields may be null.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MonitoringStation.Models.Mongo
{
    [BsonIgnoreExtraElements]
    public class PiezometerLastReading : _CommonModel
    {
        [BsonElement("reading_at")]
        public DateTime ReadingAt { get; set; }
        [BsonElement("water_level")]
        public decimal WaterLevel { get; set; }
        [BsonElement("water_level_sensor")]
        public decimal? WaterLevelSensor { get; set; }
        /// <summary>
        /// ChangeValue and ChangeStatus use the same element names as the water-level models.
        /// </summary>
        [BsonElement("change_value")]
        public decimal? ChangeValue { get; set; }
        [BsonElement("change_status")]
        public string? ChangeStatus { get; set; }

    }
}
