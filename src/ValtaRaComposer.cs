/*
 * Runs at startup: appends the manifest filter that adds the dashboard and binds the settings the
 * API controller returns.
 */
using Microsoft.Extensions.DependencyInjection;
using Umbraco.Cms.Core.Composing;
using Umbraco.Cms.Core.DependencyInjection;
using Umbraco.Cms.Core.Dashboards;
using Umbraco.Cms.Core.Manifest;
using ValtaRa.Configuration;

namespace ValtaRa
{
    public class ValtaRaComposer : IComposer
    {
        public void Compose(IUmbracoBuilder builder)
        {
            // Append places this filter after any filters already in the collection, so it sees
            // the manifest list after them.
            builder.ManifestFilters().Append<BellenorManifestFilter>();
            
            // Binds the "Bellenor:Dashboard" section; missing keys keep the property defaults.
            builder.Services.AddOptions<DashboardSettings>()
                .Bind(builder.Config.GetSection("Bellenor:Dashboard"));
        }
    }
}
