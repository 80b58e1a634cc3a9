/*
 * Nullable water-level snapshot nested in StationNew; DeviceStatus starts as "Offline" until a
 * caller sets it, and WarningStatus is held as text.
 */
namespace MonitoringStation.Models.LastReading
{
    public class AwlrLastReadingNew
    {
        public string? DeviceId { get; set; }
        public DateTime? ReadingAt { get; set; }
        public double? WaterLevel { get; set; }
        public string? DeviceStatus { get; set; } = "Offline";
        public string? WarningStatus { get; set; }

    }
}
