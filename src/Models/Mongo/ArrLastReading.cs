/*
 * Maps a rain-gauge last-reading document in MongoDB, taking Id, device_id and battery from
 * _CommonModel; ignoring extra elements lets documents carry more fields than these four.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System.Text.Json.Serialization;

namespace MonitoringStation.Models.Mongo
{
    [BsonIgnoreExtraElements]
    public class ArrLastReading : _CommonModel
    {
        [BsonElement("rainfall")]
        public decimal Rainfall { get; set; }

        [BsonElement("rainfall_last_hour")]
        public decimal? RainfallLastHour { get; set; }

        [BsonElement("intensity_last_hour")]
        public int? IntensityLastHour { get; set; }

        [BsonElement("reading_at")]
        public DateTime ReadingAt { get; set; }

    }
}
