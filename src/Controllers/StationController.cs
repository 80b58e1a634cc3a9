/*
 * Serves station records from the station repository through three GET endpoints that need no
 * authentication: all stations, the stations of one organization, and one station by id. Results
 * are wrapped in a BaseResponse envelope with code 200. The two lookups that take a parameter
 * first answer empty input with a 400 envelope and skip the repository call.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MonitoringStation.Models;
using MonitoringStation.Repository;


namespace MonitoringStation.Controllers
{
    [AllowAnonymous]
    [ApiController]
    public class StationController : ControllerBase
    {
        private readonly IStationRepository _station;

        public StationController(IStationRepository station)
        {
            _station = station;
        }

        [HttpGet]
        [Route("/Station/All")]
        public async Task<IActionResult> Get()
        {
            var allData = await _station.GetAllStations();

            return Ok(new BaseResponse
            {
                code = 200,
                message = "Ok",
                data = allData
            });
        }

        [HttpGet]
        [Route("/Station/Organization/{orgCode}")]
        public async Task<IActionResult> GetStationByOrganizationCode(string orgCode)
        {
            // Null or empty codes are rejected here; a code of only spaces passes this check and
            // reaches the repository as an empty string after the trim.
            if (string.IsNullOrEmpty(orgCode))
            {
                return BadRequest(new BaseResponse
                {
                    code = 400,
                    message = $"Organization Code is empty"
                });
            }

            // Normalizes the code before lookup, so " abc " is queried as "ABC".
            orgCode = orgCode.Trim().ToUpper();
            var data = await _station.GetByOrganizationCode(orgCode);

            return Ok(new BaseResponse
            {
                code = 200,
                message = "Ok",
                data = data
            });
        }

        [HttpGet]
        [Route("/Station/{stationId}")]
        public async Task<IActionResult> GetStationById(Guid stationId)
        {
            if (stationId == Guid.Empty)
            {
                return BadRequest(new BaseResponse
                {
                    code = 400,
                    message = $"Station Id is empty"
                });
            }

            var data = await _station.GetById(stationId);

            return Ok(new BaseResponse
            {
                code = 200,
                message = "Ok",
                data = data
            });
        }
    }
}
