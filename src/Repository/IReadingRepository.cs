/*
 * Declares a single lookup of the last reading, filtered by type and organization code.
 */
using Dapper;
using MonitoringStation.Helpers;
using Npgsql;
using System.ComponentModel.Design;

namespace MonitoringStation.Repository
{
    public interface IReadingRepository
    {
        public Task<object> GetLastReading(string type, string orgCode);
    }
}
