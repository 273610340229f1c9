/*
 * Removes Umbraco's built-in content dashboard, leaving the custom dashboard in the content
 * section.
 */
using Umbraco.Cms.Core.Composing;
using Umbraco.Cms.Core.DependencyInjection;
using Umbraco.Cms.Core.Dashboards;
using Umbraco.Extensions;

namespace ValtaRa
{
    public class RemoveGettingStartedDashboard : IComposer
    {
        public void Compose(IUmbracoBuilder builder) =>
            builder.Dashboards().Remove<ContentDashboard>();
    }
}
