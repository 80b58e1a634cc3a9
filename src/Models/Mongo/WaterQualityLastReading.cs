/*
 * Maps a water-quality last-reading document in MongoDB: temperature, pH, ORP and turbidity, all
 * nullable decimals. WqmsLastReading holds the same measures as doubles, alongside signal and
 * coordinates.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MonitoringStation.Models.Mongo
{
    [BsonIgnoreExtraElements]
    public class WaterQualityLastReading : _CommonModel
    {
        [BsonElement("reading_at")]
        public DateTime ReadingAt { get; set; }
        [BsonElement("temperature")]
        public decimal? Temperature { get; set; }
        [BsonElement("ph")]
        public decimal? Ph { get; set; }
        [BsonElement("orp")]
        public decimal? Orp { get; set; }
        [BsonElement("turbidity")]
        public decimal? Turbidity { get; set; }

    }
}
