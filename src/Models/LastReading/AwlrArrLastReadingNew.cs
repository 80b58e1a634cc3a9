/*
 * Maps a device's latest water-level and rainfall reading from BSON; unknown document elements are
 * ignored rather than failing deserialization, and every property is nullable.
 */
using MongoDB.Bson.Serialization.Attributes;

namespace MonitoringStation.Models.LastReading
{
    [BsonIgnoreExtraElements]
    public class AwlrArrLastReadingNew
    {
        public string? DeviceId { get; set; }
        /// <summary>
        /// Starts as Offline when an instance is constructed.
        /// </summary>
        public string? DeviceStatus { get; set; } = "Offline";
        public DateTime? ReadingAt { get; set; }
        public double? WaterLevel { get; set; }
        public string? WarningStatus { get; set; }
        public double? Rainfall { get; set; }
        public string? Intensity { get; set; }
        public decimal? RainfallLastHour { get; set; }
        public int? IntensityLastHour { get; set; }
    }
}
