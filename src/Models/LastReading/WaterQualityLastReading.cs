/*
 * Maps a device's latest Temperature, Ph, Orp and Turbidity values from BSON, ignoring unmatched
 * document elements.
 */
using MongoDB.Bson.Serialization.Attributes;

namespace MonitoringStation.Models.LastReading
{
    [BsonIgnoreExtraElements]
    public class WaterQualityLastReading
    {
        public string? DeviceId { get; set; }
        public string? DeviceStatus { get; set; } = "Offline";
        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime ReadingAt { get; set; }
        public double? Temperature { get; set; }
        public double? Ph { get; set; }
        public double? Orp { get; set; }
        public double? Turbidity { get; set; }
    }
}
