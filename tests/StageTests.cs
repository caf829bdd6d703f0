/*
 * Plays the game end to end against the shipped rules and the test server: Start launches the
 * entry scene and waits for the village, then each test generates levels, plays battles through
 * PlayLevel, saves armies or drives the campaign map. The constructor resets EngineLoop, so every
 * test logs in again and, unless it passes an id, as a new account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor;
using Brimedor.Army;
using Brimedor.Campaign;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The campaign map, army selection, level generation and the battle from Stage.Play to its end,
    /// against the shipped rules and the game-server stand-in.
    /// </summary>
    public class StageTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the reset runs before each one.
        /// </summary>
        public StageTests()
        {
            EngineLoop.Reset();
        }

        /// <summary>
        /// Starts the game as the player does (its entry scene holds the stage) and waits for the
        /// village, logged in as the given player or a new one.
        /// </summary>
        private static string Start(string playerId = null)
        {
            // Without an id a random one makes a new account; passing an earlier id logs that
            // account in again.
            LoginSettings.PlayerId = playerId ?? Guid.NewGuid().ToString("N");
            Player.Program.StartEntryScene();
            // Up to 900 frames for loading to finish, progress to load and the village scene to be
            // open.
            Assert.True(EngineLoop.RunUntil(() => !Loading.IsLoading && GameProgress.IsLoaded && SceneManager.GetSceneByPath("Assets/Scenes/Village.unity").isLoaded, 900));
            return LoginSettings.PlayerId;
        }

        [Fact]
        public void GeneratedLevelHasTheSpawnsOfItsPowerCurve()
        {
            Start();
            // Forest1_1 is power level 1 on the Default curve: budgets interpolate a tenth of the way
            // from level 0 to 10, normal [26, 39] = 65 in all, no special ones. Weights 3:1 buy
            // round(48 / 10) = 5 warriors and round(16 / 15) = 1 archer.
            var level = Templates.Instance.GenerateLevel(Levels.Get("Forest1_1"));

            // The spawns fall into two blocks that begin at the milestones 0 and 20 and run 15
            // seconds each, so the level ends at 35.
            Assert.Equal(new List<float> { 0f, 20f }, level.Milestones);
            Assert.Equal(35f, level.TotalDuration);
            Assert.Equal(5, level.Spawns.Count(s => s.EnemyRule.Name == "VikingWarrior"));
            Assert.Equal(1, level.Spawns.Count(s => s.EnemyRule.Name == "VikingArcher"));
            Assert.Equal(6, level.Spawns.Count);
            Assert.All(level.Spawns, s => Assert.Equal(1, s.Level));
            // Each spawn must lie inside one of the two blocks, none in the gap between 15 and 20.
            Assert.All(level.Spawns, s => Assert.True(s.Time >= 0f && s.Time <= 15f || s.Time >= 20f && s.Time <= 35f, s.Time.ToString()));
            Assert.All(level.Spawns, s => Assert.InRange(s.Lane, 0, 4));
            // Spawns must already be in time order.
            Assert.Equal(level.Spawns.Select(s => s.Time).OrderBy(t => t), level.Spawns.Select(s => s.Time));
        }

        [Fact]
        public void BossLevelBuysThorAndOdinFromTheTemplatesSpecialWeightsInTheFirstBlock()
        {
            Start();
            // Forest1_3 takes the Boss curve of its ForestBoss template: the special budget [500, 0] buys both
            // special types, Thor (200) and Odin (300), in the first block of 4 seconds; the normal budget
            // [0, 60] at weights 3:1 buys round(45 / 10) = 4 warriors and round(15 / 15) = 1 archer for the second.
            var level = Templates.Instance.GenerateLevel(Levels.Get("Forest1_3"));

            // The boss level runs 44 seconds, its 4-second special block followed by the normal
            // block.
            Assert.Equal(44f, level.TotalDuration);
            var bosses = level.Spawns.Where(s => s.EnemyRule.Class == UnitClass.Boss).ToList();
            Assert.Equal(new[] { "VikingOdin", "VikingThor" }, bosses.Select(s => s.EnemyRule.Name).OrderBy(n => n));
            Assert.All(bosses, s => Assert.InRange(s.Time, 0f, 4f));
            Assert.Equal(4, level.Spawns.Count(s => s.EnemyRule.Name == "VikingWarrior"));
            Assert.Equal(1, level.Spawns.Count(s => s.EnemyRule.Name == "VikingArcher"));
            // Every non-boss spawn comes after the special block, between 4 and 44 seconds.
            Assert.All(level.Spawns.Except(bosses), s => Assert.InRange(s.Time, 4f, 44f));
        }

        [Fact]
        public void TileMapPreSpawnsItsTrollReservingItsCell()
        {
            Start();
            var stage = Stage.Instance;
            // Generate alone fills GeneratedLevel.Units with the tile map's pre-placed units; Play
            // is what puts them on the battlefield.
            stage.Generate(Levels.Get("Forest1_2"));
            // ForestRock places one rock troll in column 0, rows 1 to 3, at half health.
            var setup = Assert.Single(stage.GeneratedLevel.Units);
            Assert.Equal("TrollRockShield", setup.UnitRule.Name);
            Assert.Equal(0, setup.Grid.x);
            Assert.InRange(setup.Grid.y, 1, 3);

            stage.Play();
            var troll = Assert.Single(stage.Registry.FindTrolls());
            Assert.Equal(setup.Grid, troll.Grid);
            // The pre-spawned troll's cell must also be reserved in the registry.
            Assert.True(stage.Registry.IsReserved(setup.Grid));
            Assert.Equal(troll.MaxHitPoints / 2, troll.HitPoints);
        }

        /// <summary>
        /// Subscribes to the level-end event, generates and plays the level, waits up to 100 frames
        /// for the battle to start, lets the caller place trolls and runs up to 3000 frames for an
        /// end. The second wait is not asserted, so a battle that never ends gives null and fails
        /// the caller's check; the finally block removes the handler so it cannot fire in a later
        /// test.
        /// </summary>
        private static LevelEndType? PlayLevel(string levelName, Action<Stage> placeTrolls)
        {
            var stage = Stage.Instance;
            LevelEndType? ended = null;
            Action<LevelRule, LevelEndType> onEnded = (level, end) => ended = end;
            Stage.LevelEndedEvent += onEnded;
            try
            {
                stage.Generate(Levels.Get(levelName));
                stage.Play();
                Assert.True(EngineLoop.RunUntil(() => stage.IsPlaying, 100));
                placeTrolls(stage);
                EngineLoop.RunUntil(() => ended != null, 3000);
            }
            finally
            {
                Stage.LevelEndedEvent -= onEnded;
            }
            return ended;
        }

        [Fact]
        public void BattleWithATrollPlacedEndsInVictory()
        {
            var player = Start();
            int gold = Currencies.Get(Currency.Gold);
            // The tutorial lane is row 2 alone: a slingshot there meets both of its warriors.
            var ended = PlayLevel("Tutorial1_1", stage => Assert.NotNull(stage.AddTroll(Upgrades.UpgradeRule("TrollSlingshotMulti"), new Grid(0, 2))));

            Assert.Equal(LevelEndType.Victory, ended);
            // Winning the tutorial with its single troll must give 3 stars.
            Assert.Equal(3, LevelVictoryPanel.Context.Stars);
            Assert.Contains("Tutorial1_1", GameProgress.Instance.Data.LevelsCompleted);
            Assert.Contains("Forest1_1", GameProgress.Instance.Data.LevelsUnlocked);
            // Completing the tutorial must make Forest1_1 available on the level list.
            Assert.True(Levels.AllLevels(Levels.GetAll(new List<string> { "Forest1_1" }))[0].Available);
            // Stage/End: the server counts the win and pays the default reward table's gold.
            Assert.True(EngineLoop.RunUntil(() => Currencies.Get(Currency.Gold) == gold + 50, 300));
            // The server must also count the win as one league point.
            Assert.Equal(1, TestGame.Server.Accounts[player].LeagueScore);
        }

        [Fact]
        public void BattleWithoutTrollsEndsInDefeat()
        {
            var player = Start();
            var ended = PlayLevel("Tutorial1_1", stage => { });

            Assert.Equal(LevelEndType.Defeat, ended);
            Assert.DoesNotContain("Tutorial1_1", GameProgress.Instance.Data.LevelsCompleted);
            // After a loss, Forest1_1 stays locked and the league score stays 0.
            Assert.False(Levels.AllLevels(Levels.GetAll(new List<string> { "Forest1_1" }))[0].Available);
            Assert.Equal(0, TestGame.Server.Accounts[player].LeagueScore);
        }

        [Fact]
        public void SurrenderEndsTheLevelUncompletedAndReturnsToItsCampaign()
        {
            var player = Start();
            var ended = PlayLevel("Tutorial1_1", stage => stage.Surrender());

            Assert.Equal(LevelEndType.Surrender, ended);
            Assert.DoesNotContain("Tutorial1_1", GameProgress.Instance.Data.LevelsCompleted);
            // Surrender must load the campaign scene; the level stays uncompleted and scores
            // nothing.
            Assert.True(EngineLoop.RunUntil(() => SceneManager.GetSceneByPath("Assets/Scenes/Campaign.unity").isLoaded, 300));
            Assert.Equal(0, TestGame.Server.Accounts[player].LeagueScore);
        }

        [Fact]
        public void ArmySavedForARuleComesBackAfterARestart()
        {
            var player = Start();
            Stage.Instance.Generate(Levels.Get("Forest1_1"));
            var army = ArmyService.FindCurrentArmyData;
            // The unlocked selectable trolls fill the Default army's four unit slots by sort order.
            Assert.Equal(new List<string> { "TrollSlingshotMulti", "TrollRockShield", "TrollFighterBrute", "" }, army.Units);
            var account = TestGame.Server.Accounts[player];
            // Wait for the first upload, so the next wait can tell a changed save apart from it.
            Assert.True(EngineLoop.RunUntil(() => account.SaveGame != null, 300));

            var saved = account.SaveGame;
            // Selecting the brute for slot 0 swaps it with the slingshot: the slingshot moves into
            // slot 2, where the brute was.
            Singleton<ArmyService>.Instance.Select(0, Upgrades.UpgradeRule("TrollFighterBrute"), UpgradeType.Unit);
            Assert.Equal(new List<string> { "TrollFighterBrute", "TrollRockShield", "TrollSlingshotMulti", "" }, army.Units);
            Assert.True(EngineLoop.RunUntil(() => account.SaveGame != saved, 300));

            // The reset clears the game's state, so after logging the same account in again, the
            // army can only come from the save on the server.
            EngineLoop.Reset();
            Start(player);
            // A different level still shows the changed Default army.
            Stage.Instance.Generate(Levels.Get("Forest1_2"));
            Assert.Equal(new List<string> { "TrollFighterBrute", "TrollRockShield", "TrollSlingshotMulti", "" }, ArmyService.FindCurrentArmyData.Units);
        }

        [Fact]
        public void CampaignMapShowsCompletedAndLockedLevelsAndOpensTheArmyScreen()
        {
            Start();
            // Completing the tutorial locally first makes Forest1_1 available and leaves Forest1_2
            // locked on the map.
            Levels.Complete("Tutorial1_1");
            var map = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Campaigns/CampaignMap"))).GetComponent<CampaignController>();
            var campaign = Rules.Campaigns["Forest"];
            map.UpdateLayout(campaign, campaign.Chapters[0]);
            // One step lets the map's level buttons start before they are searched.
            EngineLoop.Step();

            // Buttons are keyed by level name, so two buttons for one level would make
            // ToDictionary throw.
            var buttons = UnityEngine.Object.FindObjectsOfType<LevelButton>().ToDictionary(button => button.Level.LevelRule.Name);
            Assert.Equal(new[] { "Forest1_1", "Forest1_2", "Forest1_3", "Tutorial1_1" }, buttons.Keys.OrderBy(name => name));
            Assert.True(buttons["Tutorial1_1"].Level.Completed);
            Assert.True(buttons["Forest1_1"].Level.Available);
            Assert.False(buttons["Forest1_1"].Level.Completed);
            Assert.False(buttons["Forest1_2"].Level.Available);
            Assert.True(buttons["Forest1_2"].transform.Find("Locked").gameObject.activeSelf);
            Assert.Equal(new Vector3(6f, 2f, 0f), buttons["Forest1_3"].transform.position);

            // The locked button is clicked before the available one; the stage that opens must be
            // for Forest1_1.
            buttons["Forest1_2"].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            buttons["Forest1_1"].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => Stage.HasInstance() && Stage.Instance.LevelRule != null, 300));
            Assert.Equal("Forest1_1", Stage.Instance.LevelRule.Name);
        }
    }
}
