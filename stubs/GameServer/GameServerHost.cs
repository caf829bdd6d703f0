// Stands in for the game server: HTTP on 127.0.0.1 with accounts kept in memory, answering the
// client's REST calls from the request and the shipped rule data, and serving the asset-bundle files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public partial class GameServerHost
    {
        // Used when the rules' settings have no StartingCurrencies.
        public const int StartingGold = 500;
        public const int StartingSupply = 100;
        public const int StartingGems = 50;
        public const int StartingWorkers = 1;
        public const int LeagueGroupSize = 50;
        public const int LeagueDays = 7;
        public static readonly Dictionary<string, int> DefaultPromoCodes = new Dictionary<string, int> { { "WELCOME", 500 } };

        private const string BundlePath = "AssetBundles/Live/";

        /// <summary>"0.0" requires nothing; the client parses it with System.Version.</summary>
        public string RequiredClientVersion;
        /// <summary>Promo code → gold, each granted once per player.</summary>
        public Dictionary<string, int> PromoCodes;
        public string RulesFolder;
        public string BundleFolder;
        /// <summary>Price, location and content of each OfferRule, by name (a JSON array of DbOffers).</summary>
        public string OffersFile;
        /// <summary>Added to the real clock, so tests can let time pass.</summary>
        public TimeSpan TimeShift;
        public TextWriter Log;

        public string BaseUrl { get; private set; }
        public DateTime Now => DateTime.UtcNow + TimeShift;
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();

        private readonly Dictionary<string, Func<JObject, HttpListenerRequest, JToken>> routes;
        private HttpListener listener;
        private RuleTables rules;
        private string lastPlayerId;

        /// <summary>
        /// Settings come from the command line (--client-version, --rules, --bundles, --offers,
        /// --promo CODE=GOLD,...), else the environment, else the defaults under the repository root.
        /// </summary>
        public GameServerHost(string[] args = null)
        {
            var root = Setting(args, "--root", "BRIMEDOR_ROOT") ?? FindRoot();
            RequiredClientVersion = Setting(args, "--client-version", "BRIMEDOR_REQUIRED_CLIENT_VERSION") ?? "0.0";
            RulesFolder = Setting(args, "--rules", "BRIMEDOR_RULES_DIR") ?? Path.Combine(root, "001_Brimedor/Assets/Resources/Rules");
            BundleFolder = Setting(args, "--bundles", "BRIMEDOR_BUNDLES_DIR") ?? Path.Combine(root, "001_Brimedor/Assets/ServerData/AssetBundles/Live");
            OffersFile = Setting(args, "--offers", "BRIMEDOR_SERVER_OFFERS") ?? Path.Combine(root, "stubs/GameServer/Offers.json");
            var codes = Setting(args, "--promo", "BRIMEDOR_PROMO_CODES");
            PromoCodes = codes == null ? new Dictionary<string, int>(DefaultPromoCodes)
                : codes.Split(',').Select(c => c.Split('=')).ToDictionary(c => c[0].Trim(), c => int.Parse(c[1]));
            routes = new Dictionary<string, Func<JObject, HttpListenerRequest, JToken>>(StringComparer.OrdinalIgnoreCase)
            {
                { "LoginPlayer", LoginPlayer },
                { "ConnectSocialNetwork", ConnectSocialNetwork },
                { "DisconnectSocialNetwork", DisconnectSocialNetwork },
                { "SetAccountName", SetAccountName },
                { "SetSaveGame", SetSaveGame },
                { "Upgrades/Start", StartUpgrade },
                { "Upgrades/SpeedUp", SpeedUpUpgrade },
                { "Upgrades/Collect", CollectUpgrade },
                { "Upgrades/Harvest", HarvestUpgrade },
                { "Offers/Find", FindOffers },
                { "Offers/Purchase", PurchaseOffer },
                { "VerifyReceipt/Google", VerifyGoogleReceipt },
                { "VerifyReceipt/ios", VerifyIosReceipt },
                { "LogPurchase", LogPurchase },
                { "ClaimCode", ClaimCode },
                { "Daily/CollectGems", CollectDailyGems },
                { "Achievements/Collect", CollectAchievement },
                { "Stage/Select", SelectStage },
                { "Stage/Start", StartStage },
                { "Stage/End", EndStage },
                { "LeagueGroup/Join", JoinLeagueGroup },
                { "LeagueGroup/Get", GetLeagueGroup },
            };
        }

        /// <summary>
        /// Loads the rule tables and listens; port 0 picks a free port. Returns the base URL.
        /// </summary>
        public string Start(int port)
        {
            rules = new RuleTables(RulesFolder);
            offerTable = File.Exists(OffersFile) ? JArray.Parse(File.ReadAllText(OffersFile)) : new JArray();
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            Task.Run(Serve);
            return BaseUrl;
        }

        public void Stop()
        {
            listener?.Close();
            listener = null;
        }

        public static string Setting(string[] args, string option, string variable)
        {
            var i = args == null ? -1 : Array.IndexOf(args, option);
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable(variable);
        }

        private static string FindRoot()
        {
            foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                    if (Directory.Exists(Path.Combine(dir.FullName, "001_Brimedor")))
                        return dir.FullName;
            return Directory.GetCurrentDirectory();
        }

        private async Task Serve()
        {
            var current = listener;
            while (current.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await current.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    lock (Accounts)
                        Handle(context);
                }
                catch (Exception e)
                {
                    Log?.WriteLine("Reply failed: " + e.Message);
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath.TrimStart('/');
            int status = 200;
            byte[] body;
            var type = "application/json";
            try
            {
                if (path.StartsWith(BundlePath, StringComparison.OrdinalIgnoreCase))
                {
                    body = BundleFile(path.Substring(BundlePath.Length));
                    type = path.EndsWith("Manifest") || path.EndsWith("Checksums") ? type : "application/octet-stream";
                }
                else
                {
                    if (!routes.TryGetValue(path, out var route))
                        throw new KeyNotFoundException("Unknown path " + path);
                    var text = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    var request = string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
                    body = Encoding.UTF8.GetBytes(route(request, context.Request).ToString(Formatting.None));
                }
            }
            catch (Exception e)
            {
                status = e is KeyNotFoundException || e is FileNotFoundException ? 404
                    : e is InvalidOperationException || e is JsonException || e is FormatException || e is ArgumentException ? 400 : 500;
                body = Encoding.UTF8.GetBytes(new JObject { ["Error"] = e.Message }.ToString(Formatting.None));
            }
            Log?.WriteLine(context.Request.HttpMethod + " /" + path + " -> " + status);
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private byte[] BundleFile(string relative)
        {
            var folder = Path.GetFullPath(BundleFolder);
            var path = Path.GetFullPath(Path.Combine(folder, relative));
            if (!path.StartsWith(folder) || !File.Exists(path))
                throw new FileNotFoundException("No asset-bundle file " + relative);
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// The account the request's PlayerId names; it counts as the player last seen.
        /// </summary>
        private Account Player(JObject request)
        {
            var id = (string)request["PlayerId"];
            if (id == null || !Accounts.TryGetValue(id, out var account))
                throw new KeyNotFoundException("Unknown player " + id);
            lastPlayerId = id;
            account.Updated = Now;
            return account;
        }

        private static JToken Json(object value)
        {
            return JToken.FromObject(value);
        }

        /// <summary>
        /// The client's PlayerResponse; Upgrades and Currencies are always the whole lists.
        /// </summary>
        private static JObject PlayerResponse(Account account, bool upgrades, bool currencies)
        {
            var response = new JObject();
            if (upgrades)
                response["Upgrades"] = Json(account.Upgrades);
            if (currencies)
                response["Currencies"] = Json(account.Currencies);
            return response;
        }
    }
}
