using System;
using System.IO;
using System.Runtime.CompilerServices;
using GameServerStandIn;

namespace Tests
{
    /// <summary>
    /// Before any test: PlayerPrefs and caches go to a fresh temporary folder, and the game-server stand-in runs on
    /// 127.0.0.1 with the game pointed at it (BRIMEDOR_SERVER_URL, read by DebugSettings.ServerAddress).
    /// </summary>
    public static class TestGame
    {
        public static GameServerHost Server { get; private set; }

        [ModuleInitializer]
        internal static void Initialize()
        {
            var data = Path.Combine(Path.GetTempPath(), "brimedor-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("BRIMEDOR_DATA", data);
            Server = new GameServerHost();
            Environment.SetEnvironmentVariable("BRIMEDOR_SERVER_URL", Server.Start(0));
        }
    }
}
