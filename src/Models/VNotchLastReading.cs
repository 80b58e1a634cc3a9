namespace MonitoringStation.Models
{
    /// <summary>
    /// This is a flat V-notch last-reading row with location fields from BaseModel.
    /// </summary>
    public class VNotchLastReading : BaseModel
    {
        public Guid StationId { get; set; }
        public string? DeviceId { get; set; }
        public DateTime ReadingAt { get; set; }
        public double? WaterLevel { get; set; }
        public double? WaterLevelSensor { get; set; }
        public double? Debit { get; set; }
        public double? ChangeValue { get; set; }
        public string? ChangeStatus { get; set; }
        public double? Battery { get; set; }
        public double? Signal { get; set; }

    }
}
