// Stand-in for the Umbraco site and back office that load the ValtaRa package.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json;
using Umbraco.Cms.Core.Composing;
using Umbraco.Cms.Core.Dashboards;
using Umbraco.Cms.Core.DependencyInjection;
using Umbraco.Cms.Core.Events;
using Umbraco.Cms.Core.Manifest;
using Umbraco.Cms.Core.Notifications;
using ValtaRa;

// Runs the package in a small web app rather than a full Umbraco site: composers register its
// services, a cookie sign-in takes the place of the back office login, and GET /umbraco publishes
// the server-variables notification and writes the manifests' assets and the content dashboards
// into a bare Angular page.
var builder = WebApplication.CreateBuilder(args);
builder.Host.UseDefaultServiceProvider(options => options.ValidateOnBuild = false);
var package = typeof(ValtaRaComposer).Assembly;
var typeFinder = new TypeFinder(NullLogger<TypeFinder>.Instance, new DefaultUmbracoAssemblyProvider(package, NullLoggerFactory.Instance));
new UmbracoBuilder(builder.Services, builder.Configuration, new TypeLoader(typeFinder, NullLogger<TypeLoader>.Instance, new[] { package }))
    .AddComposers().Build();
builder.Services.AddSingleton<IManifestParser, ManifestParser>();
builder.Services.AddControllers().AddApplicationPart(package);
builder.Services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme).AddCookie(options =>
    options.Events.OnRedirectToLogin = context =>
    {
        context.Response.StatusCode = 401;
        return Task.CompletedTask;
    });

var app = builder.Build();
app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.Combine(AppContext.BaseDirectory, "App_Plugins")), RequestPath = "/App_Plugins" });
app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.Combine(app.Environment.ContentRootPath, "node_modules", "angular")), RequestPath = "/angular" });
app.MapControllers();

app.MapPost("/umbraco/login", async (HttpContext context) =>
{
    var name = new Claim(ClaimTypes.Name, (await context.Request.ReadFormAsync())["username"].ToString());
    await context.SignInAsync(new ClaimsPrincipal(new ClaimsIdentity(new[] { name }, CookieAuthenticationDefaults.AuthenticationScheme)));
    return Results.Redirect("/umbraco");
});

app.MapGet("/umbraco", (HttpContext context, IEventAggregator eventAggregator, IManifestParser manifestParser, DashboardCollection dashboards) =>
{
    if (context.User.Identity?.IsAuthenticated != true)
    {
        return Results.Content("<form method=\"post\" action=\"/umbraco/login\"><input name=\"username\"><button>Sign in</button></form>", "text/html");
    }

    var serverVariables = new Dictionary<string, object>();
    eventAggregator.Publish(new ServerVariablesParsingNotification(serverVariables));
    var manifests = manifestParser.GetManifests();
    return Results.Content("<html ng-app=\"umbraco\"><head><script src=\"/angular/angular.min.js\"></script>"
        + $"<script>angular.module(\"umbraco\", []); var Umbraco = {{ Sys: {{ ServerVariables: {JsonConvert.SerializeObject(serverVariables)} }} }};</script>"
        + string.Concat(manifests.SelectMany(manifest => manifest.Stylesheets).Select(path => $"<link rel=\"stylesheet\" href=\"{path}\">")
            .Concat(manifests.SelectMany(manifest => manifest.Scripts).Select(path => $"<script src=\"{path}\"></script>")))
        + "</head><body>"
        + string.Concat(dashboards.Where(dashboard => dashboard.Sections.Contains("content")).Select(dashboard => $"<div ng-include=\"'{dashboard.View}'\"></div>"))
        + "</body></html>", "text/html");
});

app.Run();

/// <summary>
/// Stand-in for the site's manifest parser: the manifests are those that the manifest filters add.
/// </summary>
public class ManifestParser : IManifestParser
{
    private readonly ManifestFilterCollection _filters;

    public ManifestParser(ManifestFilterCollection filters) => _filters = filters;

    public string AppPluginsPath { get; set; }

    public CompositePackageManifest CombinedManifest
    {
        get
        {
            var assets = new Dictionary<BundleOptions, IReadOnlyList<ManifestAssets>>();
            return new([], [], [], [], GetManifests().SelectMany(manifest => manifest.Dashboards).ToList(), [], assets, assets);
        }
    }

    /// <summary>
    /// Throws for any text in this stub, unlike Umbraco, which parses the JSON manifest.
    /// </summary>
    public PackageManifest ParseManifest(string text) => throw new NotSupportedException();

    public IEnumerable<PackageManifest> GetManifests()
    {
        // Umbraco's parser first reads package.manifest files under App_Plugins; this stub starts
        // empty, so only manifests added by filters appear.
        var manifests = new List<PackageManifest>();
        _filters.Filter(manifests);
        return manifests;
    }
}
