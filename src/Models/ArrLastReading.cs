namespace MonitoringStation.Models
{
    /// <summary>
    /// This is a flat rain last-reading row with location fields from BaseModel.
    /// </summary>
    public class ArrLastReading : BaseModel
    {
        public Guid StationId { get; set; }
        public string? DeviceId { get; set; }
        public DateTime ReadingAt { get; set; }
        public double? Rainfall { get; set; }
        public double? RainfallLastHour { get; set; }
        public int? IntensityLastHour { get; set; }
        public double? Battery { get; set; }
        public double? Signal { get; set; }

    }
}
