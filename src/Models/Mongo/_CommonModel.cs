/*
 * Base for the Mongo reading models: the document id plus the device_id and battery elements.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MonitoringStation.Models.Mongo
{
    public class _CommonModel
    {     
        /// <summary>
        /// Held as a string in C# but stored as a BSON ObjectId.
        /// </summary>
        [BsonId]
        [BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }
        [BsonElement("device_id")]
        public string DeviceId {  get; set; }
        [BsonElement("battery")]
        public decimal? Battery { get; set; }
    

    }
}
