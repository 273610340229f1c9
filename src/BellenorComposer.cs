/*
 * Hooks the server-variables handler into the back office's variable parsing, so dashboard scripts
 * receive the API address.
 */
using Umbraco.Cms.Core.Composing;
using Umbraco.Cms.Core.DependencyInjection;
using Umbraco.Cms.Core.Notifications;
using ValtaRa.Notifications;

namespace ValtaRa
{
    public class BellenorComposer: IComposer 
    {
        public void Compose(IUmbracoBuilder builder) =>
            builder.AddNotificationHandler<ServerVariablesParsingNotification, BellenorServerVariablesHandler>();
    }
}
