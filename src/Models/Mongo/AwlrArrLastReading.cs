/*
 * Maps a MongoDB document that holds both water-level and rainfall values for one device, on top
 * of the Id, device_id and battery from _CommonModel.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System.Text.Json.Serialization;

namespace MonitoringStation.Models.Mongo
{
    [BsonIgnoreExtraElements]
    public class AwlrArrLastReading : _CommonModel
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
        /// Stored as an integer here, while the flat reading models keep WarningStatus as a string,
        /// so any copy between them needs an explicit conversion.
        /// </summary>
        [BsonElement("warning_status")]
        public int? WarningStatus { get; set; }
        [BsonElement("rainfall")]
        public decimal Rainfall { get; set; }
        /// <summary>
        /// Non-nullable here, unlike RainfallLastHour in ArrLastReading.
        /// </summary>
        [BsonElement("rainfall_last_hour")]
        public decimal RainfallLastHour { get; set; }
        [BsonElement("intensity_last_hour")]
        public int? IntensityLastHour { get; set; }

    }
}
