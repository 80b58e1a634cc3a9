/*
 * Maps a device's latest water-level reading, with its change value and status, from BSON,
 * ignoring unmatched document elements.
 */
using MongoDB.Bson.Serialization.Attributes;

namespace MonitoringStation.Models.LastReading
{
    [BsonIgnoreExtraElements]
    public class PiezometerLastReading
    {
        public string? DeviceId { get; set; }
        public string? DeviceStatus { get; set; } = "Offline";
        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime ReadingAt { get; set; }
        public double? WaterLevel { get; set; }
        public double? WaterLevelSensor { get; set; }
        public double? ChangeValue { get; set; }
        public string? ChangeStatus { get; set; }
    }
}
