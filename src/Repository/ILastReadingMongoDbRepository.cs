/*
 * Contract behind LastReadingController's three endpoints; each method returns an untyped object,
 * so the implementation decides the response shape.
 */
using MonitoringStation.Models;
using MonitoringStation.Models.LastReading;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MonitoringStation.Repository
{
    public interface ILastReadingMongoDbRepository
    {
        public Task<object> GetLastReadingAll();
        public Task<object> GetLastReadingByOrgCode(string orgCode);
        public Task<object> GetLastReadingByDeviceId(string deviceId);
    }
}
