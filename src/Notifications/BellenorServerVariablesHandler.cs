/*
 * Publishes the API controller's base address as a back-office server variable, which the
 * dashboard's client scripts read before calling the API.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Routing;
using Umbraco.Cms.Core.Events;
using Umbraco.Cms.Core.Notifications;
using Umbraco.Extensions;
using ValtaRa.Controllers;

namespace ValtaRa.Notifications
{
    internal class BellenorServerVariablesHandler : INotificationHandler<ServerVariablesParsingNotification>
    {
        private readonly LinkGenerator _linkGenerator;

        public BellenorServerVariablesHandler(LinkGenerator linkGenerator)
        {
            _linkGenerator = linkGenerator;
        }

        public void Handle(ServerVariablesParsingNotification notification)
        {
            // Client scripts read this address under the "bellenor" key; Add throws if another
            // handler already added that key.
            notification.ServerVariables.Add("bellenor", new Dictionary<string, object>
            {
                { "bellenorService", _linkGenerator.GetUmbracoApiServiceBaseUrl<ValtaRaApiController>(controller => controller.GetApi()) }
            });
        }
    }
}
