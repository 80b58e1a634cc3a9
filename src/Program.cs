/*
 * Configures and starts the web host: MVC controllers, one Mongo client built from the "MongoDb"
 * connection string and shared for the app's lifetime, request-scoped repositories, and basic
 * authentication as the default scheme.
 */
using Microsoft.AspNetCore.Authentication;
using MongoDB.Driver;
using MonitoringStation.Repository;
using MonitoringStation.Services;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllersWithViews();
builder.Services.AddSingleton<IMongoClient>(new MongoClient(builder.Configuration.GetConnectionString("MongoDb")));
builder.Services.AddScoped<IStationRepository, StationRepository>();
builder.Services.AddScoped<IReadingRepository, ReadingRepository>();
builder.Services.AddScoped<ILastReadingMongoDbRepository, LastReadingMongoDbRepository>();
builder.Services.AddAuthentication(BasicAuthenticationHandler.SchemeName)
    .AddScheme<AuthenticationSchemeOptions, BasicAuthenticationHandler>(BasicAuthenticationHandler.SchemeName, null);
builder.Services.AddAuthorization();

var app = builder.Build();

// Order matters here: routing selects the endpoint first, authentication then sets the user, and
// authorization checks that user against the endpoint's requirements.
app.UseRouting();
app.UseAuthentication();
app.UseAuthorization();

app.MapControllers();
app.MapControllerRoute(
    name: "default",
    pattern: "{controller=Home}/{action=Index}/{id?}");

app.Run();
