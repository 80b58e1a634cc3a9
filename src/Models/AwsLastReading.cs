/*
 * Holds one device's most recent weather reading as a flat row, on top of BaseModel's location
 * fields. It carries station and device keys, a reading time, a nullable value per sensor, and a
 * text status beside the number for humidity and for wind direction.
 */
namespace MonitoringStation.Models
{
    /// <summary>
    /// This is a flat weather last-reading row with location fields from BaseModel.
    /// </summary>
    public class AwsLastReading : BaseModel
    {
        public Guid StationId { get; set; }
        public string? DeviceId { get; set; }
        public DateTime ReadingAt { get; set; }
        public double? Humidity { get; set; }
        public string? HumidityStatus { get; set; }
        public double? Rainfall { get; set; }
        public double? RainfallLastHour { get; set; }
        /// <summary>
        /// A whole number, unlike the rain amounts beside it, which are doubles.
        /// </summary>
        public int? IntensityLastHour { get; set; }
        public double? Temperature { get; set; }
        public double? SolarRadiation { get; set; }
        public double? SunshineHour { get; set; }
        public double? Pressure { get; set; }
        public double? WindDirection { get; set; }
        public string? WindDirectionStatus { get; set; }
        public double? WindSpeed { get; set; }
        public double? Evaporation { get; set; }
        public double? Battery { get; set; }
        public double? Signal { get; set; }

    }
}
