/*
 * Nullable rain-gauge snapshot that the MongoDB driver can deserialize while skipping unknown
 * fields; DeviceStatus starts as "Offline" and keeps that value unless a caller overwrites it.
 */
using MongoDB.Bson.Serialization.Attributes;

namespace MonitoringStation.Models.LastReading
{
    [BsonIgnoreExtraElements]
    public class ArrLastReadingNew
    {
        public string? DeviceId { get; set; }
        public DateTime? ReadingAt { get; set; }
        public double? Rainfall { get; set; }
        public decimal? RainfallLastHour { get; set; }
        public string? Intensity { get; set; }
        public int? IntensityLastHour { get; set; }
        public string? DeviceStatus { get; set; } = "Offline";

    }
}
