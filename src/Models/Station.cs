/*
 * Flat station row that Dapper fills from the columns of QueryHelper.MvStationQuery, matching each
 * column to a property by name. Identity, location, administrative names, sensor constants and the
 * latest water-level and rainfall values all sit on one object. Every property is nullable, so a
 * column the query does not return leaves its property null.
 */
namespace MonitoringStation.Models
{
    public class Station
    {
        /// <summary>
        /// Nullable here but a plain Guid on StationNew, so copying needs a null check or a
        /// fallback to Guid.Empty.
        /// </summary>
        public Guid? Id { get; set; }
        public string? Slug { get; set; }
        public string? OrganizationCode { get; set; }
        public string? BalaiName { get; set; }
        public string? Photo { get; set; }
        public string? SubDomain { get; set; }
        public string? SubDomainOld { get; set; }
        public string? NoRegister { get; set; }
        public string? Name { get; set; }
        public string? StationType { get; set; }
        public string? Type { get; set; }
        public double? Elevation { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public Guid? RiverAreaId { get; set; }
        public Guid? WatershedId { get; set; }
        public string? ProvinceId { get; set; }
        public string? RegencyId { get; set; }
        public string? DistrictId { get; set; }
        public string? VillageId { get; set; }
        public string? DeviceId { get; set; }
        public string? NoGsm { get; set; }
        public int? BuiltYear { get; set; }
        public string? BuiltBy { get; set; }
        public int? RenovationYear { get; set; }
        public string? RenovationBy { get; set; }
        /// <summary>
        /// Kept as text rather than DateTime, so its format is whatever the query returns.
        /// </summary>
        public string? InstalledDate { get; set; }
        public double? Calibration { get; set; }
        public string? BrandCode { get; set; }
        public string? BrandName { get; set; }
        public string? Note { get; set; }
        public DateTime? CreatedAt { get; set; }
        public Guid? CreatedBy { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public Guid? UpdatedBy { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid? DeletedBy { get; set; }
        public string? RiverAreaName { get; set; }
        public string? WatershedName { get; set; }
        public string? ProvinceName { get; set; }
        public string? RegencyName { get; set; }
        public string? DistrictName { get; set; }
        public string? VillageName { get; set; }
        public string? UnitDisplay { get; set; }
        public string? UnitSensor { get; set; }
        public double? PeilschaalBasisValue { get; set; }
        public double? PeilschaalBasisElevation { get; set; }
        public double? KonstantaA { get; set; }
        public double? KonstantaB { get; set; }
        /// <summary>
        /// Siaga1 to Siaga3 are station-level values, distinct from the per-reading Siaga fields in
        /// the Mongo water-level model.
        /// </summary>
        public double? Siaga1 { get; set; }
        public double? Siaga2 { get; set; }
        public double? Siaga3 { get; set; }
        public double? HeightMercu { get; set; }
        /// <summary>
        /// Latest reading time for the station as a whole; AwlrLastReading and ArrLastReading below
        /// hold separate times for the water-level and rainfall values.
        /// </summary>
        public DateTime? LastReadingAt { get; set; }
        /// <summary>
        /// This is a string here but bool? in StationNew, so any conversion between them must be
        /// written out.
        /// </summary>
        public string? DeviceStatus { get; set; }
        public string? Username { get; set; }
        public string? Password { get; set; }

        // for awlr & arr
        public string? WarningStatus { get; set; }
        public double? WaterLevel { get; set; }
        /// <summary>
        /// A timestamp here, whereas StationNew uses the same name for a whole nested reading
        /// object.
        /// </summary>
        public DateTime? AwlrLastReading { get; set; }
        public double? Rainfall { get; set; }
        public double? RainfallLastHour { get; set; }
        public double? RainfallLastDay { get; set; }
        public double? RainfallMax { get; set; }
        /// <summary>
        /// Intensity values are strings here, while the Mongo rainfall models store
        /// IntensityLastHour as an int.
        /// </summary>
        public string? IntensityLastHour { get; set; }
        public string? IntensityLastDay { get; set; }
        public DateTime? ArrLastReading { get; set; }

    }
}
