/*
 * Fetches the latest readings for one station type within one organization from PostgreSQL through
 * Dapper. The upper-cased type code picks both the last-readings table, which is joined to
 * stations and organizations, and the model that each row maps to. The rows come back as a dynamic
 * sequence of that model. A call with neither argument, or with a type that has no case, yields an
 * empty string.
 */
using Dapper;
using Microsoft.Extensions.Configuration;
using MonitoringStation.Models;
using Npgsql;

namespace MonitoringStation.Repository
{
    public class ReadingRepository : IReadingRepository
    {
        private readonly string _connectionString;
        /// <summary>
        /// Maps an upper-case station type code to the table holding its last readings; the same
        /// keys drive the switch below, so a new type needs an entry here and a case there.
        /// </summary>
        private Dictionary<string, string> _tableNames = new()
        {
            {"AWLR", "AwlrLastReadings"},
            {"ARR", "ArrLastReadings"},
            {"AWLR_ARR", "AwlrArrLastReadings"},
            {"AWS", "AwsLastReadings"},
            {"VNOTCH", "VNotchLastReadings"},
            {"WQMS", "WqmsLastReadings"},
        };

        public ReadingRepository(IConfiguration configuration)
        {
            // Read once at construction; each call builds its own connection from this string.
            _connectionString = configuration.GetConnectionString("DefaultConnection");
        }

        public async Task<dynamic> GetLastReading(string type, string orgCode)
        {
            // Returns early only when both are missing; with just one present the method
            // continues.
            if (string.IsNullOrEmpty(type) && string.IsNullOrEmpty(orgCode))
            {
                return "";
            }

            // Upper-casing lets "awlr" match the dictionary key and the switch case, and the same
            // value is bound as the station type parameter.
            if(!string.IsNullOrEmpty(type))
            {
                type = type.ToUpper();
            }

            if(!string.IsNullOrEmpty(orgCode))
            {
                orgCode = orgCode.ToUpper();
            }

            try
            {
                using (var connection = new NpgsqlConnection(_connectionString))
                {
                     // The table name comes from the dictionary rather than straight from the
                     // caller, and is inserted as a quoted identifier because SQL parameters
                     // cannot name tables. The organization code and type are bound as parameters,
                     // and rows are ordered oldest reading first.
                     string query = @$"SELECT *,org.""Name"" AS ""BalaiName""  FROM ""{_tableNames.GetValueOrDefault(type ?? "")}"" AS tbl
                                        JOIN ""Stations"" AS s ON tbl.""StationId"" = s.""Id""
                                        JOIN ""Organizations"" AS org on s.""OrganizationCode"" = org.""Code""
                                        WHERE org.""Code"" = @OrganizationCode AND s.""Type"" = @Type
                                        ORDER BY tbl.""ReadingAt""";

                    var param = new
                    {
                        OrganizationCode = orgCode,
                        Type = type,
                    };

                    // For example, "wqms" becomes "WQMS", queries WqmsLastReadings and maps each
                    // row to WqmsLastReading.
                    switch (type)
                    {
                        case "AWLR":
                            var result = await connection.QueryAsync<AwlrLastReading>(query, param);
                            if (result is not null)
                            {
                                return result;
                            }
                            break;

                        case "ARR":
                            var resultArr = await connection.QueryAsync<ArrLastReading>(query, param);
                            if (resultArr is not null)
                            {
                                return resultArr;
                            }
                            break;

                        case "AWS":
                            var resultAws = await connection.QueryAsync<AwsLastReading>(query, param);
                            if (resultAws is not null)
                            {
                                return resultAws;
                            }
                            break;

                        case "AWLR_ARR":
                            var resultAwlrArr = await connection.QueryAsync<AwlrArrLastReading>(query, param);
                            if (resultAwlrArr is not null)
                            {
                                return resultAwlrArr;
                            }
                            break;

                        case "VNOTCH":
                            var resultVn = await connection.QueryAsync<VNotchLastReading>(query, param);
                            if (resultVn is not null)
                            {
                                return resultVn;
                            }
                            break;

                        case "WQMS":
                            var resultWqms = await connection.QueryAsync<WqmsLastReading>(query, param);
                            if (resultWqms is not null)
                            {
                                return resultWqms;
                            }
                            break;

                        default:
                            break;
                    }

                    // Reached for any type without a case, including a missing type, and no query
                    // runs on that path.
                    return "";
                }
            }
            catch (NpgsqlException)
            {
                // Rethrown unchanged with its original stack trace, so callers handle database
                // errors themselves.
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
