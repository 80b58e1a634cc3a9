/*
 * Maps a weather-station last-reading document in MongoDB: humidity, rainfall, temperature, solar
 * radiation, sunshine hours, pressure, wind and evaporation. Each of these is nullable, so a
 * sensor the station lacks reads as null.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System.Text.Json.Serialization;

namespace MonitoringStation.Models.Mongo
{
    [BsonIgnoreExtraElements]
    public class AwsLastReading : _CommonModel
    {
        [BsonElement("reading_at")]
        public DateTime ReadingAt { get; set; }
        [BsonElement("humidity")]
        public decimal? Humidity { get; set; }
        /// <summary>
        /// Humidity and wind direction each pair a numeric value with a separate text status read
        /// from its own element.
        /// </summary>
        [BsonElement("humidity_status")]
        public string? HumidityStatus { get; set; }


        [BsonElement("rainfall")]
        public decimal? Rainfall { get; set; }
        /// <summary>
        /// Uses the same rainfall element names as ArrLastReading and AwlrArrLastReading.
        /// </summary>
        [BsonElement("rainfall_last_hour")]
        public decimal? RainfallLastHour { get; set; }
        [BsonElement("intensity_last_hour")]
        public int? IntensityLastHour { get; set; }


        [BsonElement("temperature")]
        public decimal? Temperature { get; set; }
        [BsonElement("solar_radiation")]
        public decimal? SolarRadiation { get; set; }
        [BsonElement("sunshine_hour")]
        public decimal? SunshineHour { get; set; }
        [BsonElement("pressure")]
        public decimal? Pressure { get; set; }
        [BsonElement("wind_direction")]
        public decimal? WindDirection { get; set; }
        [BsonElement("wind_direction_status")]
        public string? WindDirectionStatus { get; set; }
        [BsonElement("wind_speed")]
        public decimal? WindSpeed { get; set; }
        [BsonElement("evaporation")]
        public decimal? Evaporation { get; set; }


    }
}
