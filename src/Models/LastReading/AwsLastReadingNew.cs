/*
 * Maps a device's latest weather reading from BSON, with numeric values such as humidity, pressure
 * and wind speed plus text status fields; document elements without a matching property are
 * ignored.
 */
using MongoDB.Bson.Serialization.Attributes;

namespace MonitoringStation.Models.LastReading
{
    [BsonIgnoreExtraElements]
    public class AwsLastReadingNew
    {
        public string? DeviceId { get; set; }
        /// <summary>
        /// Initialized to Offline on construction.
        /// </summary>
        public string? DeviceStatus { get; set; } = "Offline";
        public DateTime? ReadingAt { get; set; }
        public double? Humidity { get; set; }
        public double? Rainfall { get; set; }
        public string? Intensity { get; set; }
        public string? HumidityStatus { get; set; }
        public double? Pressure { get; set; }
        public double? SolarRadiation { get; set; }
        public double? Temperature { get; set; }
        public double? WindDirection { get; set; }
        public string? WindDirectionStatus { get; set; }
        public double? WindSpeed { get; set; }
        public double? Evaporation { get; set; }
    }
}
