/*
 * Station view that groups the latest reading for each sensor type into nested objects instead of
 * Station's flat columns. It mixes summary types from Models.LastReading with MongoDB document
 * models used directly. Any nested reading a station lacks stays null.
 */
using MonitoringStation.Models.LastReading;
using MonitoringStation.Models.Mongo;
using System;

namespace MonitoringStation.Models
{
    public class StationNew
    {
        /// <summary>
        /// A non-nullable Guid, so an unset value is Guid.Empty rather than null as on Station.
        /// </summary>
        public Guid Id { get; set; }
        public string? SubDomain { get; set; }
        public string? SubDomainOld { get; set; }
        public string? BalaiName { get; set; }
        public string? Slug { get; set; }
        public string? OrganizationCode { get; set; }
        public string? Photo { get; set; }
        public string? NoRegister { get; set; }
        public string? Name { get; set; }
        public string? StationType { get; set; }
        public double? Elevation { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        /// <summary>
        /// TimeZone exists only here, not on Station.
        /// </summary>
        public string? TimeZone { get; set; }
        public string? DeviceId { get; set; }
        public string? NoGsm { get; set; }
        public string? InstalledDate { get; set; }
        public double? Calibration { get; set; }
        public string? BrandCode { get; set; }
        public string? BrandName { get; set; }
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
        public double? Siaga1 { get; set; }
        public double? Siaga2 { get; set; }
        public double? Siaga3 { get; set; }
        public double? HeightMercu { get; set; }
        /// <summary>
        /// Separate unit fields for piezometer values, beside the general UnitDisplay and
        /// UnitSensor.
        /// </summary>
        public string? UnitDisplayPiezo { get; set; }
        public string? UnitSensorPiezo { get; set; }
        /// <summary>
        /// A bool here, while Station keeps DeviceStatus as a string and the nested summaries
        /// default theirs to "Offline".
        /// </summary>
        public bool? DeviceStatus { get; set; }
        public DateTime? LastReading { get; set; }
        public AwlrLastReadingNew? AwlrLastReading { get; set; }
        public AwlrArrLastReadingNew? AwlrArrLastReading { get; set; }
        public ArrLastReadingNew? ArrLastReading { get; set; }
        public AwsLastReadingNew? AwsLastReading { get; set; }
        /// <summary>
        /// These four expose the MongoDB document classes themselves, so their Id, DeviceId,
        /// Battery and decimal values reach callers in storage form; the flowmeter's timestamp is
        /// ReadingAtUtc.
        /// </summary>
        public Mongo.WaterQualityLastReading? WaterQualityLastReading { get; set; }
        public Mongo.PiezometerLastReading? PiezometerLastReading { get; set; }
        public Mongo.VNotchLastReading? VNotchLastReading { get; set; }
        public Mongo.FlowmeterLastReading? FlowmeterLastReading { get; set; }

    }
}
