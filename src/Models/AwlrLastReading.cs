/*
 * Flat water-level reading for one station, inheriting balai name and coordinates from BaseModel
 * and keeping every measured value as a double.
 */
namespace MonitoringStation.Models
{
    public class AwlrLastReading : BaseModel
    {
        public Guid StationId { get; set; }
        public string DeviceId { get; set; }
        public DateTime ReadingAt { get; set; }
        /// <summary>
        /// WaterLevel and WaterLevelSensor are non-nullable, so an absent value shows as 0, not
        /// null.
        /// </summary>
        public double WaterLevel { get; set; }
        public double? WaterLevelElevation { get; set; }
        public double WaterLevelSensor { get; set; }
        public double? Debit { get; set; }
        public double? ChangeValue { get; set; }
        public string ChangeStatus { get; set; }
        public string WarningStatus { get; set; }
        public double? WaterLevelMin { get; set; }
        public double? WaterLevelMax { get; set; }
        public double? Battery { get; set; }
        public double? Signal { get; set; }

    }
}
