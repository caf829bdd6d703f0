/*
 * Exercises the game's platform services against a local game server. It also checks what the SDK
 * classes record, such as shown ads, logged events, opened composers and scheduled notifications.
 * Most tests log in through LogIn or start the entry scene, then step the engine loop until a
 * callback, event or recorded call shows the expected result. Shared static state is restored in
 * finally blocks. These remove handlers from static events, put back the server's required client
 * version and resource URL, and reload the rules after a test that swapped them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AssetBundles;
using Brimedor;
using Brimedor.Storage;
using ChartboostSDK;
using Facebook.Unity;
using GameServerStandIn;
using Polyglot;
using Prime31;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityAnalytics = UnityEngine.Analytics.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The platform services against the game-server stand-in: start, login and account, store, asset
    /// bundles, reminders, analytics, ads, promo codes, mail, audio and storage.
    /// </summary>
    public class PlatformTests
    {
        public PlatformTests()
        {
            // A new instance is built for every test, so the loop is reset before each one.
            EngineLoop.Reset();
        }

        private static DbPlayer LogIn()
        {
            DbPlayer player = null;
            // Touches Rules.Instance and fails early if it is null, before any login starts.
            Assert.NotNull(Rules.Instance);
            // The handler stores the logged-in player, and RunUntil below waits, within 300, for
            // it to be set.
            LoginServer.Instance.LoggedInEvent += p => player = p;
            // LoginPlayer is a coroutine, so it runs on LoginServer as the loop steps, not during
            // this call.
            LoginServer.Instance.StartCoroutine(LoginServer.Instance.LoginPlayer());
            Assert.True(EngineLoop.RunUntil(() => player != null, 300));
            return player;
        }

        [Fact]
        public void StartLogsInLoadsProgressAndOpensTheVillage()
        {
            var loaded = new List<string>();
            // Records the name of every scene loaded from here on.
            Action<Scene, LoadSceneMode> onLoaded = (scene, mode) => loaded.Add(scene.name);
            SceneManager.sceneLoaded += onLoaded;
            try
            {
                Player.Program.StartEntryScene();
                EngineLoop.Step();
                // Ends once loading is over and a scene named Village has been loaded.
                Assert.True(EngineLoop.RunUntil(() => !Loading.IsLoading && loaded.Contains("Village"), 900));
                Assert.True(Rules.IsLoaded);
                // The manifest fetched during loading carries client version 1.0.
                Assert.Equal("1.0", Loading.AssetBundleManifest.Client);
                Assert.True(GameProgress.IsLoaded);
                // The logged-in account's id is the one LoginSettings keeps as the player id.
                Assert.Equal(LoginServer.Instance.Account._id, LoginSettings.PlayerId);
            }
            finally
            {
                // sceneLoaded is a static event, so the handler is removed even when an assert
                // fails, and it does not outlive the test.
                SceneManager.sceneLoaded -= onLoaded;
            }
        }

        [Fact]
        public void LoginSelectsTheAccountAndLoadsItsProgress()
        {
            var player = LogIn();

            // The server's own record of the account, compared below with the client's view.
            var account = TestGame.Server.Accounts[player._id];
            Assert.Equal(player._id, LoginSettings.PlayerId);
            Assert.True(GameProgress.Instance.Loaded);
            // The client's gold must match the account's gold on the server.
            Assert.Equal(account.Currency(Currency.Gold).Amount, Currencies.Get(Currency.Gold));
            // The login must be reported to Unity Analytics as a LoggedIn event.
            Assert.Contains(UnityAnalytics.CustomEvents, e => e.Key == "LoggedIn");
        }

        [Fact]
        public void AnAccountNeedingANewerClientIsStoppedByTheVersionGate()
        {
            // Well above the client version 1.0 seen elsewhere in these tests, so this login must
            // be refused.
            TestGame.Server.RequiredClientVersion = "99.0";
            try
            {
                Assert.NotNull(Rules.Instance);
                var loggedIn = false;
                LoginServer.Instance.LoggedInEvent += p => loggedIn = true;
                LoginServer.Instance.StartCoroutine(LoginServer.Instance.LoginPlayer());

                Assert.True(EngineLoop.RunUntil(() => UnityAnalytics.CustomEvents.Any(e => e.Key == "ClientUpdateForced"), 300));
                // Five more frames after the ClientUpdateForced event give time for any login that
                // got past the gate to show up.
                EngineLoop.RunFrames(5);
                Assert.False(loggedIn);
                Assert.False(GameProgress.Instance.Loaded);
            }
            finally
            {
                // Later tests share the server, so the required version goes back to 0.0 however
                // the test ends.
                TestGame.Server.RequiredClientVersion = "0.0";
            }
        }

        [Fact]
        public void SocialLinkUnlinkAndRenameReachTheAccount()
        {
            var account = TestGame.Server.Accounts[LogIn()._id];

            LoginServer.Instance.LinkSocialNetwork("Facebook", "fb-1", "Troll Fan");
            // Linking goes through the server, and the test waits until the server's account holds
            // the Facebook id.
            Assert.True(EngineLoop.RunUntil(() => account.SocialId("Facebook") == "fb-1", 300));
            LoginServer.Instance.UnlinkSocialNetwork("Facebook", "fb-1");
            // Unlink and rename are sent together and checked together below.
            LoginServer.Instance.SetAccountName("Grumpy");

            Assert.True(EngineLoop.RunUntil(() => account.SocialId("Facebook") == null && account.AccountName == "Grumpy", 300));
        }

        [Fact]
        public void PurchaseEndsUnpaidAndAPaidReceiptIsNotConfirmedWithoutTheServer()
        {
            LogIn();
            var completed = 0;
            Action onComplete = () => completed++;
            var responses = new Dictionary<int, bool>();
            var paths = new Dictionary<int, string>();
            // Request paths and outcomes are both keyed by request id, so each response can be
            // matched to the request it answers.
            Action<int, string> onRequest = (id, path) => paths[id] = path;
            Action<int, bool> onResponse = (id, ok) => responses[id] = ok;
            RealMoneyStore.PurchaseComplete += onComplete;
            RestTools.ServerRequestEvent += onRequest;
            RestTools.ServerResponseEvent += onResponse;
            try
            {
                var store = RealMoneyStore.Instance;
                EngineLoop.RunFrames(5);
                store.InitiatePurchase("gems_small");
                EngineLoop.RunFrames(5);
                // With no completion queued, the first purchase ends without asking the server to
                // verify a Google receipt.
                Assert.DoesNotContain("VerifyReceipt/Google", paths.Values);

                // Queues a completion for the next purchase: a GooglePlay receipt whose Payload is
                // itself a JSON string with json and signature fields, and whose json names
                // gems_small. Each level of nesting adds a level of escaping.
                FakeStore.CompleteNextPurchaseForTest("{\"Store\":\"GooglePlay\",\"Payload\":\"{\\\"json\\\":\\\"{\\\\\\\"productId\\\\\\\":\\\\\\\"gems_small\\\\\\\"}\\\",\\\"signature\\\":\\\"c2ln\\\"}\"}");
                store.InitiatePurchase("gems_small");
                // Waits until a VerifyReceipt/Google request exists and its response has been
                // seen.
                Assert.True(EngineLoop.RunUntil(() => paths.Any(p => p.Value == "VerifyReceipt/Google" && responses.ContainsKey(p.Key)), 300));
                EngineLoop.RunFrames(5);

                // The server answers that verification with failure, and PurchaseComplete never
                // fires.
                Assert.False(responses[paths.First(p => p.Value == "VerifyReceipt/Google").Key]);
                Assert.Equal(0, completed);
            }
            finally
            {
                RealMoneyStore.PurchaseComplete -= onComplete;
                RestTools.ServerRequestEvent -= onRequest;
                RestTools.ServerResponseEvent -= onResponse;
            }
        }

        [Fact]
        public void ManifestIsFetchedAndItsVersionChecked()
        {
            // Stays null until the callback runs, which keeps "no answer yet" apart from a
            // failure.
            bool? success = null;
            CustomAssetBundleManifest fetched = null;
            AssetBundleService.Instance.LoadManifest((ok, manifest) =>
            {
                success = ok;
                fetched = manifest;
            });

            Assert.True(EngineLoop.RunUntil(() => success != null, 300));
            Assert.True(success);
            Assert.Equal("1.0", fetched.Client);
            // A manifest at version 1.0 counts as up to date for both the client and the cache.
            Assert.True(AssetBundleService.IsClientUpToDate(fetched));
            Assert.True(AssetBundleService.IsCacheUpToDate(fetched));
        }

        [Fact]
        public void AManifestMissingOnTheServerIsReportedAsAFailure()
        {
            // A fresh temp folder name that is never created, so the server has no manifest to
            // serve.
            var server = new GameServerHost { BundleFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) };
            // Start returns the base URL, and setting ResourceFolderUrl to it sends the service's
            // manifest request to this server.
            AzureWebServiceClient.ResourceFolderUrl = server.Start(0);
            try
            {
                bool? success = null;
                AssetBundleService.Instance.LoadManifest((ok, manifest) => success = ok);

                Assert.True(EngineLoop.RunUntil(() => success != null, 300));
                Assert.False(success);
            }
            finally
            {
                // The URL is cleared and the server stopped even on failure, so later tests do not
                // reach this server.
                AzureWebServiceClient.ResourceFolderUrl = null;
                server.Stop();
            }
        }

        [Fact]
        public void AStalledBundleDownloadIsReportedAsASlowConnection()
        {
            // A server that takes the connection and never answers.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            // Port 0 lets the operating system pick a free port, which is read back from
            // LocalEndpoint on the next line.
            listener.Start();
            AzureWebServiceClient.ResourceFolderUrl = "http://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port + "/";
            // Scaled time runs 1000 times faster, so a wait measured in scaled time, as
            // WaitForSeconds is, passes within the bound of 100 below.
            Time.timeScale = 1000f;
            AssetBundleResponseState? state = null;
            Action<AssetBundleResponseState, AssetBundle, AssetBundleConfig> onResponse = (response, bundle, config) => state = response;
            try
            {
                // A new path on every run, with version 1 and client 1.0.
                AssetBundleService.LoadBundle(new AssetBundleConfig { Path = "stalled" + Guid.NewGuid().ToString("N"), Version = 1, Client = "1.0" }, onResponse);

                Assert.True(EngineLoop.RunUntil(() => state != null, 100));
                // A download that never gets an answer must end as SlowConnection.
                Assert.Equal(AssetBundleResponseState.SlowConnection, state);
            }
            finally
            {
                // Removes the handler from the service's response event so it does not outlive the
                // test.
                AssetBundleService.Instance.OnBundleRequestResponse -= onResponse;
                AzureWebServiceClient.ResourceFolderUrl = null;
                listener.Stop();
            }
        }

        [Fact]
        public void ADownloadedRulesBundleIsUsedForTheRules()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // In this layout, bundles sit under an Android folder, and the manifest file sits at
            // the folder root beside it.
            Directory.CreateDirectory(Path.Combine(folder, "Android"));
            // The manifest declares client 1.0 and one Main branch whose only bundle, rules, is at
            // version 1.
            File.WriteAllText(Path.Combine(folder, "AssetBundleManifest"),
                "{\"Client\":\"1.0\",\"BundleBranches\":[{\"Name\":\"Main\",\"BundleConfigs\":{\"rules\":{\"Path\":\"rules\",\"Version\":1,\"Client\":\"1.0\"}}}]}");
            // A single made-up rule, so the assert below can tell these rules apart from the
            // shipped ones.
            var units = new RuleDictionary<UnitRule> { { "BundledTroll", new UnitRule { Name = "BundledTroll" } } };
            // The proto serializer returns the bytes, which become the UnitRules.bytes entry of
            // the zip saved as the rules bundle.
            var bytes = (byte[])DataSerializationManager.Instance.GetSerializer(StorageFormat.Proto).Seralize(units, Brimedor.Storage.PathType.Filepath, folder);
            using (var zip = System.IO.Compression.ZipFile.Open(Path.Combine(folder, "Android", "rules"), System.IO.Compression.ZipArchiveMode.Create))
            using (var entry = zip.CreateEntry("UnitRules.bytes").Open())
            {
                entry.Write(bytes, 0, bytes.Length);
            }
            var server = new GameServerHost { BundleFolder = folder };
            AzureWebServiceClient.ResourceFolderUrl = server.Start(0);
            try
            {
                Player.Program.StartEntryScene();
                EngineLoop.Step();
                Assert.True(EngineLoop.RunUntil(() => !Loading.IsLoading, 900));

                Assert.True(AssetBundleService.IsCacheUpToDate(Loading.AssetBundleManifest));
                // The unit rules must be exactly the one rule from the bundle.
                Assert.Equal(new[] { "BundledTroll" }, Rules.Units.Keys);
            }
            finally
            {
                // Resets the service, clears the URL, stops the server and reloads the rules, so
                // later tests see the shipped rules again.
                AssetBundleService.Instance.IsReady = false;
                AzureWebServiceClient.ResourceFolderUrl = null;
                server.Stop();
                Rules.LoadAllRules();
            }
        }

        [Fact]
        public void RemindersAreScheduledOnPauseAndCancelledOnResume()
        {
            LogIn();
            // Clears notifications left by earlier tests, so the list holds only what this pause
            // schedules.
            EtceteraAndroid.ScheduledNotifications.Clear();
            var push = LocalPushService.Instance;
            Assert.True(EngineLoop.RunUntil(() => push.Initialized, 100));

            // Pausing must schedule the reminders, among them the 3-day and 28-day ones, and the
            // last one's extra data is JSON with Type 3.
            EngineLoop.SendApplicationPause(true);
            var titles = EtceteraAndroid.ScheduledNotifications.Select(n => n.title).ToList();
            Assert.Contains(Localization.Get("PUSH_LOCAL_3_DAYS_TITLE"), titles);
            Assert.Contains(Localization.Get("PUSH_LOCAL_28_DAYS_TITLE"), titles);
            Assert.Contains("\"Type\":3", EtceteraAndroid.ScheduledNotifications.Last().extraData);

            // Resuming must cancel every scheduled reminder.
            EngineLoop.SendApplicationPause(false);
            Assert.Empty(EtceteraAndroid.ScheduledNotifications);
        }

        [Fact]
        public void AnAnalyticsEventReachesEachService()
        {
            FB.Init();

            // The arguments after the event name come as name and value pairs: Level is Forest1_1
            // and Stars is 3.
            AnalyticsService.LogEvent("LevelWon", "Level", "Forest1_1", "Stars", 3);

            // Each service keeps the values in its own form: Flurry holds the string "3", Unity
            // Analytics holds the int 3, and Facebook holds Level as a string.
            Assert.Contains(FlurryAndroid.LoggedEvents, e => e.Key == "LevelWon" && e.Value["Stars"] == "3");
            Assert.Contains(UnityAnalytics.CustomEvents, e => e.Key == "LevelWon" && (int)e.Value["Stars"] == 3);
            Assert.Contains(FB.LoggedAppEvents, e => e.Key == "LevelWon" && (string)e.Value["Level"] == "Forest1_1");
        }

        [Fact]
        public void InterstitialShowsAndReportsItsEnd()
        {
            var finished = false;

            AdService.Instance.ShowInterstitial("LevelComplete", () => finished = true);

            // The ad is recorded as shown during this call, while the end callback may come later,
            // within 5.
            Assert.Contains("Interstitial LevelComplete", Chartboost.ShownAds);
            Assert.True(EngineLoop.RunUntil(() => finished, 5));
        }

        /// <summary>
        /// From the start: a rewarded video watched in the village queues its gold, and the entry scene's
        /// NotificationPopupService shows it there through PopupService's dialog.
        /// </summary>
        [Fact]
        public void AWatchedVideoAdNotifiesItsGoldInTheVillage()
        {
            // Becomes true once a scene named Village loads.
            var village = false;
            Action<Scene, LoadSceneMode> onLoaded = (scene, mode) => village |= scene.name == "Village";
            SceneManager.sceneLoaded += onLoaded;
            Player.Program.StartEntryScene();
            EngineLoop.Step();
            Assert.True(EngineLoop.RunUntil(() => !Loading.IsLoading && village, 900));
            // Removed as soon as the village is in, since later steps no longer need it.
            SceneManager.sceneLoaded -= onLoaded;
            // The dialog's labels and buttons are built by hand and given to a DialogPopup bound
            // to the shipped DialogPopup scene.
            var title = new GameObject("Title").AddComponent<Text>();
            var description = new GameObject("Desc").AddComponent<Text>();
            var ok = new GameObject("Ok").AddComponent<Button>();
            // After the scene state, the arguments come as pairs of a field name and its value.
            var popup = ScreensTests.Create<DialogPopup>("scene", SceneService.FindScene("Assets/Scenes/DialogPopup.unity").SceneState, "titleLabel", title,
                "descriptionContent", new GameObject("Description"), "descriptionLabel", description,
                "okButtonLabel", new GameObject("OkLabel").AddComponent<Text>(), "okButton", ok.gameObject,
                "cancelButtonLabel", new GameObject("CancelLabel").AddComponent<Text>(), "cancelButton", new GameObject("Cancel"));
            // Wires the hand-made OK button to the popup's OkButton handler.
            ok.onClick.AddListener(popup.OkButton);
            var watched = false;

            // The prompt opens the dialog first, and the watched callback comes only after OK is
            // clicked.
            AdService.Instance.PromptToWatchVideoAd(() => watched = true, null, "Debug", "Ads.ShowAdPrompt.Title", "Ads.ShowAdPrompt.Description");
            Assert.True(EngineLoop.RunUntil(() => popup.IsOpen, 10));
            ScreensTests.Click(ok);
            Assert.True(EngineLoop.RunUntil(() => watched, 10));

            var gold = Localization.Get("Notification.AdServiceCoinsReceived.Title");
            // The gold notification reuses the same dialog, with its own title.
            Assert.True(EngineLoop.RunUntil(() => popup.IsOpen && title.text == gold, 30));
            // The description must quote the rewarded video's reward amount.
            Assert.Contains(Chartboost.RewardedVideoReward.ToString(), description.text);
            // Every NotificationService the tests' entry scenes made hears the award (a static event), so each queued copy is closed.
            Assert.True(EngineLoop.RunUntil(() =>
            {
                // Clicks OK while any copy is open, and stops only when none is open and no
                // AdServiceCoinsReceived notification is left queued.
                if (popup.IsOpen) ScreensTests.Click(ok);
                return !popup.IsOpen && NotificationService.FirstNotification(NotificationFlag.AdServiceCoinsReceived) == null;
            }, 60));
        }

        [Fact]
        public void PromoCodeFromThePopupGrantsItsGoldOnce()
        {
            var account = TestGame.Server.Accounts[LogIn()._id];
            // Expected totals, taken before redeeming: the current gold plus the WELCOME code's
            // amount, once for the client and once for the server account.
            var gold = GameProgress.Instance.Gold.Value + GameServerHost.DefaultPromoCodes["WELCOME"];
            var accountGold = account.Currency(Currency.Gold).Amount + GameServerHost.DefaultPromoCodes["WELCOME"];
            var label = new GameObject("Label").AddComponent<Text>();
            label.gameObject.AddComponent<LocalizedText>();
            var ok = new GameObject("Ok").AddComponent<Button>();
            var close = new GameObject("Close");
            // The object stays inactive until the CloseButton has its Selectable set, and only
            // then is it activated.
            close.SetActive(false);
            var closeButton = close.AddComponent<Brimedor.StateMachine.CloseButton>();
            closeButton.Selectable = close.AddComponent<Button>();
            close.SetActive(true);
            var popup = ScreensTests.Create<PromoCodePopup>("input", new GameObject("Input").AddComponent<InputField>(), "okButton", ok, "label", label, "closeButton", closeButton);
            // Before any code is entered, the label shows the localised description.
            Assert.Equal(Localization.Get("PromoCode.Description"), label.text);

            popup.Input.text = "WELCOME";
            popup.OnOkButton();
            // While the request is out, both buttons must be disabled, and OK becoming usable
            // again shows that the request has finished.
            Assert.False(ok.interactable || closeButton.Interactable);
            Assert.True(EngineLoop.RunUntil(() => ok.interactable, 300));
            // Gold rises by the code's amount in progress, in Currencies and on the server account
            // alike.
            Assert.Equal(gold, GameProgress.Instance.Gold.Value);
            Assert.Equal(gold, Currencies.Get(Currency.Gold));
            Assert.Equal(accountGold, account.Currency(Currency.Gold).Amount);

            // The same code a second time: the label shows the error and the gold stays where it
            // was.
            popup.OnOkButton();
            Assert.True(EngineLoop.RunUntil(() => ok.interactable, 300));
            Assert.Equal(Localization.Get("PromoCode.Error"), label.text);
            Assert.Equal(gold, GameProgress.Instance.Gold.Value);
        }

        [Fact]
        public void MailAndSmsComposersOpen()
        {
            // Clears composers left by earlier tests, so the two opened here sit at indices 0 and
            // 1.
            EtceteraAndroid.OpenedComposers.Clear();

            MailService.Instance.ShowComposer(MailService.DefaultMailTitleLoc, MailService.DefaultMailBodyLoc);
            SmsService.Instance.ShowComposer(SmsService.DefaultSmsBodyLoc);

            // Mail comes first and SMS second, in the order of the calls.
            Assert.Equal(2, EtceteraAndroid.OpenedComposers.Count);
            Assert.Contains(Localization.Get("Social.MailMessage.Title"), EtceteraAndroid.OpenedComposers[0]);
            Assert.Contains(Localization.Get("Social.SMSMessage"), EtceteraAndroid.OpenedComposers[1]);
        }

        [Fact]
        public void MusicKeepsTheTrackVolumeAndPauseAcrossChanges()
        {
            Music.PlayMusic(0.5f, "Village");
            Assert.Equal("Village", AudioController.GetCurrentMusic().audioItem.Name);
            // The volume passed to PlayMusic is kept on the playing track.
            Assert.Equal(0.5f, AudioController.GetCurrentMusic().volume);

            AudioController.GetCurrentMusic().Pause();
            // Changing tracks while the current one is paused must leave the new track paused as
            // well.
            Music.PlayMusic(0.8f, "Fanfare");
            Assert.Equal("Fanfare", AudioController.GetCurrentMusic().audioItem.Name);
            Assert.True(AudioController.GetCurrentMusic().IsPaused(true));
            // Stops the music so none carries into the next test.
            AudioController.StopMusic(0f);
        }

        [Fact]
        public void StorageSerializersWriteAndReadBack()
        {
            var army = new ArmyData { Name = "Saved", Units = new List<string> { "TrollSlingshotMulti", "TrollRockShield" }, Spells = new List<string> { "TutorialPyroblast" } };

            var json = DataSerializationManager.Instance.GetSerializer(StorageFormat.Json);
            // The JSON serializer stores the army in PlayerPrefs under Army and Tests, and reading
            // it back must give the same unit and spell lists.
            json.Seralize(army, "Army", "Tests", StorageLocation.PlayerPref);
            var fromPrefs = json.Deserialise<ArmyData>("Army", "Tests", StorageLocation.PlayerPref);
            Assert.Equal(army.Units, fromPrefs.Units);
            Assert.Equal(army.Spells, fromPrefs.Spells);

            var proto = DataSerializationManager.Instance.GetSerializer(StorageFormat.Proto);
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bytes");
            // The bytes the proto serializer returns are written to a fresh temp file, which is
            // then read back by its path.
            File.WriteAllBytes(path, (byte[])proto.Seralize(army, Brimedor.Storage.PathType.Filepath, path));
            var fromFile = proto.Deserialise<ArmyData>(Brimedor.Storage.PathType.Filepath, path);
            Assert.Equal("Saved", fromFile.Name);
            Assert.Equal(army.Units, fromFile.Units);

            // Reads the shipped UnitRules from Resources, under Rules, with the same proto
            // serializer.
            var units = proto.Deserialise<RuleDictionary<UnitRule>>("UnitRules", "Rules", StorageLocation.Resource);
            Assert.NotEmpty(units);
        }
    }
}
