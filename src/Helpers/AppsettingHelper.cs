/*
 * Reads string settings from appsettings.json in the application's base directory, rebuilding the
 * configuration on every call.
 */
using Microsoft.Extensions.Configuration;

namespace MonitoringStation.Helpers
{
    public class AppsettingHelper
    {
        public static string getvalue(string variable)
        {
            var filepath = AppContext.BaseDirectory;
            // Because the file is optional, a missing file or missing key makes GetValue return
            // null instead of throwing.
            var configBuilder = new ConfigurationBuilder().SetBasePath(filepath).AddJsonFile("appsettings.json", optional: true, reloadOnChange: false).Build();
            return configBuilder.GetValue<string>(variable);
        }

        public static string Username()
        {
            return getvalue("Credentials:Username");
        }

        public static string Password()
        {
            return getvalue("Credentials:Password");
        }
    }
}
