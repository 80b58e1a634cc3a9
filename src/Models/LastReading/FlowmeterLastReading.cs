/*
 * Maps a device's latest flow reading from BSON, ignoring unmatched document elements.
 */
using MongoDB.Bson.Serialization.Attributes;

namespace MonitoringStation.Models.LastReading
{
    [BsonIgnoreExtraElements]
    public class FlowmeterLastReading
    {
        public string? DeviceId { get; set; }
        public string? DeviceStatus { get; set; } = "Offline";
        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime ReadingAt { get; set; }
        public double? FlowRate { get; set; }
        public double? FlowTotal { get; set; }
        public double? FlowMonth { get; set; }
    }
}
