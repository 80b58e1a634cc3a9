/*
 * Keeps SQL text as static strings under a Station region. The station query returns one row per
 * station and device, with organization, brand, location names and water-level settings.
 * Identifiers are written with doubled double quotes, which the verbatim string turns into single
 * double quotes. This lets the database keep the mixed-case table and column names exactly as
 * written.
 */
namespace MonitoringStation.Helpers
{
    /// <summary>
    /// Static class, so the query text is read as QueryHelper.MvStationQuery without creating an
    /// instance.
    /// </summary>
    public static class QueryHelper
    {
        #region Station

        /// <summary>
        /// Inner joins drop any station that has no device, or whose device brand or organization
        /// code finds no match. A station with two devices yields two rows. The left joins keep the
        /// station when location or AwlrSettings rows are missing and leave those columns null;
        /// AwlrSettings must match both the station and the device. GROUP BY lists every selected
        /// column except the other Stations columns, which the database must accept as determined
        /// by Stations.Id, and merges rows that are identical on all grouped columns.
        /// </summary>
        public static string MvStationQuery = @"
            SELECT 
                ""Stations"".""Id"",
                ""Organizations"".""SubDomain"",
                ""Organizations"".""SubDomainOld"",
                ""Organizations"".""Name"" AS ""BalaiName"",
                ""Stations"".""OrganizationCode"",
                ""Stations"".""Photo"",
                ""Stations"".""NoRegister"",
                ""Stations"".""Name"",
                ""Stations"".""Slug"",
                ""Stations"".""Type"" AS ""StationType"",
                ""Stations"".""Elevation"",
                ""Stations"".""Latitude"",
                ""Stations"".""Longitude"",
                ""Stations"".""TimeZone"",
                ""Devices"".""DeviceId"",
                ""Devices"".""NoGsm"",
                ""Devices"".""InstalledDate"",
                ""Devices"".""Calibration"",
                ""Brands"".""Code"" AS ""BrandCode"",
                ""Brands"".""Name"" AS ""BrandName"",
                ""RiverAreas"".""Name"" AS ""RiverAreaName"",
                ""Watersheds"".""Name"" AS ""WatershedName"",
                ""Provinces"".""Name"" AS ""ProvinceName"",
                ""Regencies"".""Name"" AS ""RegencyName"",
                ""Districts"".""Name"" AS ""DistrictName"",
                ""Villages"".""Name"" AS ""VillageName"",
                ""AwlrSettings"".""UnitDisplay"",
                ""AwlrSettings"".""UnitSensor"",
                ""AwlrSettings"".""PeilschaalBasisValue"",
                ""AwlrSettings"".""PeilschaalBasisElevation"",
                ""AwlrSettings"".""KonstantaA"",
                ""AwlrSettings"".""KonstantaB"",
                ""AwlrSettings"".""Siaga1"",
                ""AwlrSettings"".""Siaga2"",
                ""AwlrSettings"".""Siaga3"",
                ""AwlrSettings"".""HeightMercu""
            FROM ""Stations""
            JOIN ""Devices"" ON (""Stations"".""Id"" = ""Devices"".""StationId"")
            JOIN ""Brands"" ON (""Devices"".""BrandCode"" = ""Brands"".""Code"")
            JOIN ""Organizations"" ON (""Stations"".""OrganizationCode"" = ""Organizations"".""Code"")
            LEFT JOIN ""RiverAreas"" ON (""Stations"".""RiverAreaId"" = ""RiverAreas"".""Id"")
            LEFT JOIN ""Watersheds"" ON (""Stations"".""WatershedId"" = ""Watersheds"".""Id"")
            LEFT JOIN ""Provinces"" ON (""Stations"".""ProvinceId"" = ""Provinces"".""Id"")
            LEFT JOIN ""Regencies"" ON (""Stations"".""RegencyId"" = ""Regencies"".""Id"")
            LEFT JOIN ""Districts"" ON (""Stations"".""DistrictId"" = ""Districts"".""Id"")
            LEFT JOIN ""Villages"" ON (""Stations"".""VillageId"" = ""Villages"".""Id"")
            LEFT JOIN ""AwlrSettings"" ON (""Stations"".""Id"" = ""AwlrSettings"".""StationId"" AND ""Devices"".""DeviceId"" = ""AwlrSettings"".""DeviceId"")
            GROUP BY 
                ""Stations"".""Id"", 
                ""Devices"".""DeviceId"", 
                ""Devices"".""NoGsm"", 
                ""Devices"".""InstalledDate"", 
                ""Devices"".""Calibration"", 
                ""Brands"".""Code"", 
                ""Brands"".""Name"", 
                ""RiverAreas"".""Name"", 
                ""Watersheds"".""Name"", 
                ""Provinces"".""Name"", 
                ""Regencies"".""Name"", 
                ""Districts"".""Name"", 
                ""Villages"".""Name"", 
                ""AwlrSettings"".""UnitDisplay"", 
                ""AwlrSettings"".""UnitSensor"", 
                ""AwlrSettings"".""PeilschaalBasisValue"", 
                ""AwlrSettings"".""PeilschaalBasisElevation"", 
                ""AwlrSettings"".""KonstantaA"", 
                ""AwlrSettings"".""KonstantaB"", 
                ""AwlrSettings"".""Siaga1"", 
                ""AwlrSettings"".""Siaga2"", 
                ""AwlrSettings"".""Siaga3"", 
                ""AwlrSettings"".""HeightMercu"", 
                ""Organizations"".""Name"", 
                ""Organizations"".""SubDomain"",
                ""Organizations"".""SubDomainOld""
            ";

        #endregion
    }
}
