/*
 * Signs in to an HTTP account service and looks up serial numbers there, keeping the sign-in
 * outcome in static fields that the form reads afterwards. Each call reads the service address
 * from the executable's configuration, using the key named by Mode. LoginAsync posts the request
 * as JSON and turns the status code into LoginResult, storing ActiveProfile only on success.
 * LookupSerialAsync returns the service's code or -1. Both treat HttpRequestException and
 * TaskCanceledException, which is how the 10-second timeout shows up, as no answer, and report
 * through Log, which prints only when DebugEnabled is set.
 */
namespace DraveFen.WifiWizard
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Net;
    using System.Net.Http;
    using System.Reflection;
    using System.Threading.Tasks;

    /// <summary>
    /// The account and serial service. Mode names the appSettings key (App.config, WifiWizard.exe.config when built)
    /// whose value is the service address.
    /// </summary>
    internal static class ApiClient
    {
        /// <summary>
        /// Must name an existing appSettings key before any call: a missing key makes the indexer
        /// return null, and reading its Value then throws an exception that neither method catches.
        /// </summary>
        internal static string Mode;
        internal static bool DebugEnabled;
        internal static UserProfile ActiveProfile;
        internal static TeamInfo SelectedTeam;
        internal static DateTime LastLoginUtc;
        /// <summary>
        /// Written by each LoginAsync call; it keeps its default, NoResponse, until the first
        /// attempt ends.
        /// </summary>
        internal static LoginStatus LoginResult;

        /// <summary>
        /// One client is shared by every call, so the 10-second timeout applies to both the sign-in
        /// and the serial lookup.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        internal enum LoginStatus
        {
            NoResponse = 0,
            Success = 1,
            WrongPassword = 2,
            UnknownAccount = 3
        }

        internal sealed class LoginRequest
        {
            public string Email { get; set; }
            public string Password { get; set; }
            public bool RememberMe { get; set; }
        }

        internal sealed class TeamInfo
        {
            public string Name { get; set; }
            public int ID { get; set; }
            public int UserAccountTypeID { get; set; }
        }

        internal sealed class UserProfile
        {
            public List<TeamInfo> Teams { get; set; }
        }

        private sealed class SerialAnswer
        {
            public int Code { get; set; }
        }

        private static string ServiceAddress
        {
            get
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
                // All trailing slashes are removed before one is added, so a value ending in "x//"
                // and one ending in "x" both give "x/", and "login" or "serials/" can be appended
                // directly.
                return config.AppSettings.Settings[Mode].Value.TrimEnd('/') + "/";
            }
        }

        /// <summary>Signs in; ActiveProfile holds the account and its teams on success.</summary>
        internal static async Task<bool> LoginAsync(LoginRequest request)
        {
            try
            {
                HttpResponseMessage response = await client.PostAsJsonAsync(ServiceAddress + "login", request);
                Log("login " + request.Email + ": " + (int)response.StatusCode);
                // 401 and 404 are tested before the general success test so that each gets its own
                // status; any other non-success code counts as NoResponse.
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    LoginResult = LoginStatus.WrongPassword;
                }
                else if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    LoginResult = LoginStatus.UnknownAccount;
                }
                else if (!response.IsSuccessStatusCode)
                {
                    LoginResult = LoginStatus.NoResponse;
                }
                else
                {
                    // On every failure path ActiveProfile keeps whatever it held before, so
                    // callers that need a fresh result clear it first.
                    ActiveProfile = await response.Content.ReadAsAsync<UserProfile>();
                    LoginResult = LoginStatus.Success;
                    return true;
                }
            }
            catch (HttpRequestException ex)
            {
                Log("login: " + ex.Message);
                LoginResult = LoginStatus.NoResponse;
            }
            catch (TaskCanceledException ex)
            {
                Log("login: " + ex.Message);
                LoginResult = LoginStatus.NoResponse;
            }
            return false;
        }

        /// <summary>The service's code for a serial, or -1 when the service gives no answer.</summary>
        internal static async Task<int> LookupSerialAsync(string serial)
        {
            try
            {
                // EscapeDataString keeps a serial that contains '/' or spaces inside one path
                // segment.
                HttpResponseMessage response = await client.GetAsync(ServiceAddress + "serials/" + Uri.EscapeDataString(serial));
                Log("serial " + serial + ": " + (int)response.StatusCode);
                if (response.IsSuccessStatusCode)
                {
                    return (await response.Content.ReadAsAsync<SerialAnswer>()).Code;
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
            {
                Log("serial " + serial + ": " + ex.Message);
            }
            return -1;
        }

        private static void Log(string text)
        {
            if (DebugEnabled)
            {
                Console.Error.WriteLine("ApiClient: " + text);
            }
        }
    }
}
