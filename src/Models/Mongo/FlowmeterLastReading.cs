/*
 * Maps a flowmeter last-reading document in MongoDB with flow rate, total flow and monthly flow.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System.Text.Json.Serialization;

namespace MonitoringStation.Models.Mongo
{
    [BsonIgnoreExtraElements]
    public class FlowmeterLastReading : _CommonModel
    {
        /// <summary>
        /// Read from reading_at_utc, not from the reading_at element that the other reading models
        /// use.
        /// </summary>
        [BsonElement("reading_at_utc")]
        public DateTime ReadingAtUtc { get; set; }
        [BsonElement("flow_rate")]
        public decimal? FlowRate { get; set; }
        [BsonElement("flow_total")]
        public decimal? FlowTotal { get; set; }
        [BsonElement("flow_month")]
        public decimal? FlowMonth { get; set; }


    }
}
