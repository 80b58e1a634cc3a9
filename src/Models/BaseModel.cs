/*
 * Nullable balai name and coordinates inherited by AwlrLastReading and WqmsLastReading.
 */
namespace MonitoringStation.Models
{
    public class BaseModel
    {
        public string? BalaiName { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
    }
}
