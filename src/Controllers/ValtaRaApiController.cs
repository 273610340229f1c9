/*
 * Back-office JSON controller: GetApi anchors the base URL the server-variables handler publishes,
 * and GetSettings returns the settings bound from configuration.
 */
using Microsoft.AspNetCore.Mvc;
using Umbraco.Cms.Web.BackOffice.Controllers;
using Umbraco.Cms.Web.Common.Filters;
using Microsoft.Extensions.Options;
using ValtaRa.Configuration;

namespace ValtaRa.Controllers
{
    public class ValtaRaApiController : UmbracoAuthorizedJsonController
    {
        private readonly IOptions<DashboardSettings> _dashboardSettings;

        public ValtaRaApiController(IOptions<DashboardSettings> dashboardSettings)
        {
            _dashboardSettings = dashboardSettings;
        }

        public bool GetApi()
        {
            return true;
        }

        [HttpGet]
        public IActionResult GetSettings()
        {
            // Value holds the bound "Bellenor:Dashboard" section, or the property defaults where
            // keys are missing.
            return Ok(_dashboardSettings.Value);
        }
    }
}
