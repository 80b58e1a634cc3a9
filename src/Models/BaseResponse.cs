/*
 * Response envelope pairing a numeric code and message with an untyped data payload.
 */
namespace MonitoringStation.Models
{
    public class BaseResponse
    {
        public int code { get; set; }
        public string message { get; set; }
        public object data { get; set; }
    }
}
