// Stand-in for the parts of the Umbraco back office packages that the ValtaRa package uses.
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using Umbraco.Cms.Web.Common.Filters;

namespace Umbraco.Cms.Web.BackOffice.Controllers
{
    /// <summary>
    /// Base of the back office API controllers: signed-in editors only, results written as JSON.
    /// </summary>
    [Authorize]
    [Route("umbraco/backoffice/api/[controller]/[action]")]
    [NewtonsoftJsonResult]
    public abstract class UmbracoAuthorizedJsonController : ControllerBase
    {
    }
}

namespace Umbraco.Cms.Web.Common.Filters
{
    /// <summary>
    /// Writes an action's object result with Newtonsoft.Json.
    /// </summary>
    public class NewtonsoftJsonResultAttribute : ResultFilterAttribute
    {
        public override void OnResultExecuting(ResultExecutingContext context)
        {
            if (context.Result is ObjectResult result)
            {
                context.Result = new ContentResult
                {
                    Content = JsonConvert.SerializeObject(result.Value),
                    ContentType = "application/json",
                    StatusCode = result.StatusCode
                };
            }
        }
    }
}

namespace Umbraco.Extensions
{
    public static class LinkGeneratorExtensions
    {
        /// <summary>
        /// Returns the address of the selected action with the action's name cut off.
        /// </summary>
        public static string? GetUmbracoApiServiceBaseUrl<T>(this LinkGenerator linkGenerator, Expression<Func<T, object?>> methodSelector)
        {
            var body = methodSelector.Body is UnaryExpression convert ? convert.Operand : methodSelector.Body;
            var action = ((MethodCallExpression)body).Method.Name;
            var path = linkGenerator.GetPathByAction(action, typeof(T).Name[..^"Controller".Length]);
            return path?[..^action.Length];
        }
    }
}
