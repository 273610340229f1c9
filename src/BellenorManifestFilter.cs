/*
 * Appends an in-code package manifest that supplies the dashboard's stylesheet, both scripts and a
 * content-section dashboard view; ValtaRaComposer registers this filter.
 */
using System.Collections.Generic;
using Umbraco.Cms.Core.Manifest;

namespace ValtaRa;

internal class BellenorManifestFilter : IManifestFilter
{
    public void Filter(List<PackageManifest> manifests)
    {
        manifests.Add(new PackageManifest
        {
            PackageName = "Bellenor - Dashboard",
            Stylesheets = new[]
            {
                "/App_Plugins/Bellenor/css/bellenor.css"
            },
            Scripts = new[]
            {
                "/App_Plugins/Bellenor/controllers/bellenor.controller.js",
                "/App_Plugins/Bellenor/services/bellenor.service.js"
            },
            Dashboards = new[]
            {
                new ManifestDashboard
                {
                    Alias = "ValtaRa",
                    View = "/App_Plugins/Bellenor/dashboard/ValtaRa.html",
                    Sections = new[] { "content" },
                    Weight = -10
                }
            }
        });

    }
    
    
}
