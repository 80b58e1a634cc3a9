/*
 * Exposes the latest device readings over three GET endpoints: by organization code, by device id,
 * or for all devices. Each endpoint passes the request to the last-reading repository. The
 * repository's untyped result is wrapped in a BaseResponse envelope with code 200 and message Ok
 * whatever it holds, so an empty result is still a 200. The class requires an authenticated
 * caller, and only the all-devices endpoint lifts that.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MonitoringStation.Models;
using MonitoringStation.Repository;

namespace MonitoringStation.Controllers
{
    [Authorize]
    [Route("api/[controller]")]
    [ApiController]
    public class LastReadingController : ControllerBase
    {
        private readonly IReadingRepository _readingRepository;
        private readonly ILastReadingMongoDbRepository _lastReading;

        public LastReadingController(IReadingRepository readingRepository, ILastReadingMongoDbRepository lastReading)
        {
            _readingRepository = readingRepository;
            _lastReading = lastReading;
        }

        /// <summary>
        /// The leading slash makes this route absolute, so the api/[controller] prefix on the class
        /// is not applied; the same holds for the two routes below.
        /// </summary>
        [HttpGet]
        [Route("/LastReading/Organization/{orgCode}")]
        public async Task<IActionResult> GetDataLastReadingByOrgCode(string orgCode)
        {
            object result = await _lastReading.GetLastReadingByOrgCode(orgCode);

            return Ok(new BaseResponse
            {
                code = 200,
                message = "Ok",
                data = result
            });
        }

        [HttpGet]
        [Route("/LastReading/Device/{deviceId}")]
        public async Task<IActionResult> GetDataLastReadingByDevice(string deviceId)
        {
            object result = await _lastReading.GetLastReadingByDeviceId(deviceId);

            return Ok(new BaseResponse
            {
                code = 200,
                message = "Ok",
                data = result
            });
        }

        [AllowAnonymous]
        [HttpGet]
        [Route("/LastReading/all")]
        public async Task<IActionResult> GetDataLastReadingAll()
        {
            object result = await _lastReading.GetLastReadingAll();

            return Ok(new BaseResponse
            {
                code = 200,
                message = "Ok",
                data = result
            });
        }
    }
}
