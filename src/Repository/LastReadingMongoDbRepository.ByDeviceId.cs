/*
 * Finds the joined station record for one device. It fetches every station and every kind of last
 * reading and left-joins them on DeviceId in the same way as the full listing. Only then does it
 * filter for the requested device, so even a single answer costs the loading of everything. The
 * result is one StationNew, or null when no station has that DeviceId.
 */
using MongoDB.Driver;
using MonitoringStation.Models;
using MonitoringStation.Models.LastReading;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MonitoringStation.Repository
{
    public partial class LastReadingMongoDbRepository : ILastReadingMongoDbRepository
    {
        /// <summary>
        /// Returns an object holding a StationNew or null. The comparison with deviceId is exact
        /// and case-sensitive, and a null deviceId matches the first station whose DeviceId is also
        /// null.
        /// </summary>
        public async Task<object> GetLastReadingByDeviceId(string deviceId)
        {
            try
            {
                // Nine sequential fetches; a failure in any one of them ends the call through the
                // catch below.
                var dataStations = await GetAllStation();
                var dataLastAwlr = await GetAwlrLastReading();
                var dataLastArr = await GetArrLastReading();
                var dataLastAws = await GetAwsLastReading();

                var dataLastAwlrArr = await GetAwlrArrLastReading();

                var dataLastWqms = await GetWqmsLastReading();
                var dataLastPiezo = await GetPiezometerLastReading();

                var dataLastVnotch = await GetVnotchLastReading();
                var dataLastFm = await GetFlowmeterLastReading();

                // One instant serves the whole query, so the status does not shift for stations
                // evaluated later.
                var now = DateTime.Now;
                // Left joins: a missing reading becomes null. When one collection holds several
                // rows for the same DeviceId, the station is repeated once per row. The filter
                // below then returns whichever copy comes first, by station order and then by that
                // collection's order.
                var joinStationLastReading = from s in dataStations
                                             join awlr in dataLastAwlr on s.DeviceId equals awlr.DeviceId into awlrGroup
                                             from awlr in awlrGroup.DefaultIfEmpty()
                                             join arr in dataLastArr on s.DeviceId equals arr.DeviceId into arrGroup
                                             from arr in arrGroup.DefaultIfEmpty()
                                             join aws in dataLastAws on s.DeviceId equals aws.DeviceId into awsGroup
                                             from aws in awsGroup.DefaultIfEmpty()
                                             join awlrArr in dataLastAwlrArr on s.DeviceId equals awlrArr.DeviceId into awlrArrGroup
                                             from awlrArr in awlrArrGroup.DefaultIfEmpty()
                                             join wqms in dataLastWqms on s.DeviceId equals wqms.DeviceId into wqmsGroup
                                             from wqms in wqmsGroup.DefaultIfEmpty()
                                             join piezo in dataLastPiezo on s.DeviceId equals piezo.DeviceId into piezoGroup
                                             from piezo in piezoGroup.DefaultIfEmpty()
                                             join vnotch in dataLastVnotch on s.DeviceId equals vnotch.DeviceId into vnotchGroup
                                             from vnotch in vnotchGroup.DefaultIfEmpty()
                                             join fm in dataLastFm on s.DeviceId equals fm.DeviceId into fmGroup
                                             from fm in fmGroup.DefaultIfEmpty()
                                             select new StationNew
                                             {

                                                 // Fields are copied from the station row unchanged.
                                                 // The status switch gives false for any StationType
                                                 // outside the four listed, or when the matching
                                                 // reading is null. For example, a station of type
                                                 // ARR with only an AWLR reading is inactive.
                                                 Id = s.Id,
                                                 SubDomain = s.SubDomain,
                                                 SubDomainOld = s.SubDomainOld,
                                                 BalaiName = s.BalaiName,
                                                 OrganizationCode = s.OrganizationCode,
                                                 Photo = s.Photo,
                                                 NoRegister = s.NoRegister,
                                                 Name = s.Name,
                                                 Slug = s.Slug,
                                                 StationType = s.StationType,
                                                 Elevation = s.Elevation,
                                                 Latitude = s.Latitude,
                                                 Longitude = s.Longitude,
                                                 TimeZone = s.TimeZone,
                                                 DeviceId = s.DeviceId,
                                                 NoGsm = s.NoGsm,
                                                 InstalledDate = s.InstalledDate,
                                                 Calibration = s.Calibration,
                                                 BrandCode = s.BrandCode,
                                                 BrandName = s.BrandName,
                                                 RiverAreaName = s.RiverAreaName,
                                                 WatershedName = s.WatershedName,
                                                 ProvinceName = s.ProvinceName,
                                                 RegencyName = s.RegencyName,
                                                 DistrictName = s.DistrictName,
                                                 VillageName = s.VillageName,
                                                 UnitDisplay = s.UnitDisplay,
                                                 UnitSensor = s.UnitSensor,
                                                 PeilschaalBasisValue = s.PeilschaalBasisValue,
                                                 PeilschaalBasisElevation = s.PeilschaalBasisElevation,
                                                 KonstantaA = s.KonstantaA,
                                                 KonstantaB = s.KonstantaB,
                                                 Siaga1 = s.Siaga1,
                                                 Siaga2 = s.Siaga2,
                                                 Siaga3 = s.Siaga3,
                                                 HeightMercu = s.HeightMercu,
                                                 UnitDisplayPiezo = s.UnitDisplayPiezo,
                                                 UnitSensorPiezo = s.UnitSensorPiezo,
                                                 DeviceStatus = s.StationType switch
                                                 {
                                                     "AWLR" => awlr == null ? false : IsDeviceActive(now, awlr),
                                                     "ARR" => arr == null ? false : IsDeviceActive(now, arr),
                                                     "AWS" => aws == null ? false : IsDeviceActive(now, aws),
                                                     "AWLR_ARR" => awlrArr == null ? false : IsDeviceActive(now, awlrArr),
                                                     _ => false,
                                                 },
                                                 AwlrLastReading = awlr,
                                                 ArrLastReading = arr,
                                                 AwsLastReading = aws,
                                                 AwlrArrLastReading = awlrArr,
                                                 WaterQualityLastReading = wqms,
                                                 PiezometerLastReading = piezo,
                                                 VNotchLastReading = vnotch,
                                                 FlowmeterLastReading = fm
                                             };

                // Where and FirstOrDefault enumerate the deferred join lazily. The readings are
                // grouped by DeviceId on first enumeration, but stations after the first match are
                // never projected. IsDeviceActive therefore runs only for stations up to and
                // including the match.
                return joinStationLastReading.Where(x => x.DeviceId == deviceId).FirstOrDefault();
            }
            catch (Exception)
            {
                // Rethrows unchanged, with the original stack trace.
                throw;
            }
        }
    }
}
