/*
 * Reads stations from PostgreSQL through Dapper. Each method opens its own NpgsqlConnection from
 * the DefaultConnection string, wraps QueryHelper.MvStationQuery as the subquery MvTemp, and
 * filters or sorts in the outer select. The column names in that query therefore decide which
 * Station properties get filled.
 */
using Dapper;
using MonitoringStation.Helpers;
using MonitoringStation.Models;
using MonitoringStation.Models.LastReading;
using Npgsql;
using System.Text.Json;

namespace MonitoringStation.Repository
{
    public class StationRepository : IStationRepository
    {

        private readonly string _connectionString;

        public StationRepository(IConfiguration configuration)
        {

            // Read once at construction; every later query reuses this string.
            _connectionString = configuration.GetConnectionString("DefaultConnection");

        }

        public async Task<List<Station>> GetAllStations()
        {
            var returnData = new List<Station>();

            try
            {
                // Dapper opens the closed connection for the call, and the using block disposes it
                // when the query finishes.
                using (var connection = new NpgsqlConnection(_connectionString))
                {

                    // Sorted by OrganizationCode only, so stations that share a code come back in
                    // no fixed order.
                    string query = @$" SELECT * FROM ({QueryHelper.MvStationQuery}) AS ""MvTemp"" ORDER BY ""MvTemp"".""OrganizationCode""";

                    var result = await connection.QueryAsync<Station>(query, default);

                    returnData = result.ToList();

                }
            }
            catch (NpgsqlException ex)
            {

                // Both handlers rethrow with throw;, so callers get the original exception and its
                // stack trace.
                throw;
            }
            catch (Exception ex)
            {

                throw;
            }

            return returnData;

        }

        public async Task<Station> GetById(Guid StationId)
        {
            var returnData = new Station();

            try
            {
                using (var connection = new NpgsqlConnection(_connectionString))
                {

                    string query = $"SELECT * FROM ({QueryHelper.MvStationQuery}) AS \"MvTemp\" WHERE  \"MvTemp\".\"Id\" = @StationId ";

                    var result = await connection.QueryFirstOrDefaultAsync<Station>(query, new { StationId });

                    // QueryFirstOrDefaultAsync yields null when no row matches, which replaces the
                    // new Station created above, so callers must check for null.
                    returnData = result;

                }
            }
            catch (NpgsqlException ex)
            {

                throw;
            }
            catch (Exception ex)
            {

                throw;
            }

            return returnData;

        }

        public async Task<List<Station>> GetByOrganizationCode(string orgCode)
        {
            var returnData = new List<Station>();

            try
            {
                using (var connection = new NpgsqlConnection(_connectionString))
                {

                    // Exact equality match on the code; no match returns an empty list, never
                    // null.
                    string query = $"SELECT * FROM ({QueryHelper.MvStationQuery}) AS \"MvTemp\" WHERE  \"MvTemp\".\"OrganizationCode\" = @OrganizationCode";

                    var result = await connection.QueryAsync<Station>(query, new { OrganizationCode = orgCode });

                    returnData = result.ToList();

                }
            }
            catch (NpgsqlException ex)
            {

                throw;
            }
            catch (Exception ex)
            {

                throw;
            }

            return returnData;

        }

    }
}
