/*
 * Station lookups used by StationController; GetById returns a single Station, and the other two
 * return lists.
 */
using Dapper;
using MonitoringStation.Helpers;
using MonitoringStation.Models;
using Npgsql;

namespace MonitoringStation.Repository
{
    public interface IStationRepository
    {
        public Task<List<Station>> GetAllStations();
        public Task<Station> GetById(Guid StationId);
        public Task<List<Station>> GetByOrganizationCode(string orgCode);
    }
}
