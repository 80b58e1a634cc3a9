/*
 * Flat water-quality reading for one station, with balai name and coordinates from BaseModel;
 * every measure, plus battery and signal, is a nullable double.
 */
namespace MonitoringStation.Models
{
    public class WqmsLastReading : BaseModel
    {
        public Guid StationId { get; set; }
        public string DeviceId { get; set; }
        public DateTime ReadingAt { get; set; }
        public double? Temperature { get; set; }
        public double? Ph { get; set; }
        public double? Orp { get; set; }
        public double? Turbidity { get; set; }
        public double? Battery { get; set; }
        public double? Signal { get; set; }

    }
}
