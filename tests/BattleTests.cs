/*
 * Drives whole battles through the engine loop and checks their outcomes against the shipped
 * rules. Each test resets the loop and starts the game through StartBattle. It places units with
 * the AddTroll and AddViking helpers or through Stage directly. It then advances with
 * EngineLoop.Step or RunUntil and asserts hit points, buffs, mojo, gems and the registry.
 * RunUntil's second argument bounds the wait, and every RunUntil result is asserted true, so a
 * condition that never holds fails the test instead of leaving it waiting.
 */
using System;
using System.Linq;
using Brimedor;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The battle from Stage.Play: units placed, sold and spawned, their abilities, buffs,
    /// projectiles and AIs, and spells, against the shipped unit, buff and spell rules.
    /// </summary>
    public class BattleTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this reset runs before each one.
        /// </summary>
        public BattleTests()
        {
            EngineLoop.Reset();
        }

        /// <summary>
        /// Starts the game as the player does and plays a level (the tutorial level unless named) on the entry scene's stage.
        /// </summary>
        private static Stage StartBattle(string levelName = "Tutorial1_1")
        {
            // A new 32-digit hexadecimal id, since the "N" format has no hyphens, so every battle
            // logs in as an account no earlier test has used.
            LoginSettings.PlayerId = Guid.NewGuid().ToString("N");
            Player.Program.StartEntryScene();
            // Waits, within a bound of 900, until loading has finished, progress is loaded and the
            // Village scene is loaded; only then is Stage.Instance read.
            Assert.True(EngineLoop.RunUntil(() => !Loading.IsLoading && GameProgress.IsLoaded && SceneManager.GetSceneByPath("Assets/Scenes/Village.unity").isLoaded, 900));

            var stage = Stage.Instance;
            // Generate builds the stage from the named level before Play, and the battle counts as
            // started only once IsPlaying turns true.
            stage.Generate(Levels.Get(levelName));
            stage.Play();
            Assert.True(EngineLoop.RunUntil(() => stage.IsPlaying, 100));
            return stage;
        }

        private static Viking AddViking(Stage stage, string name, int column, int lane)
        {
            // Grid takes column and lane, and Field.ToWorld turns them into the world position
            // that Stage.AddViking takes.
            stage.AddViking(Rules.Units[name], stage.Field.ToWorld(new Grid(column, lane)), 1);
            // Takes the registry's last viking as the one just added, so this relies on
            // FindVikings listing the newest viking last.
            return stage.Registry.FindVikings().Last();
        }

        private static Troll AddTroll(Stage stage, string name, int column, int lane)
        {
            // Trolls are placed by grid cell, while vikings are placed by world position.
            return stage.AddTroll(Upgrades.UpgradeRule(name), new Grid(column, lane), true);
        }

        [Fact]
        public void PlacedTrollKillsAWalkingVikingForItsMojoReward()
        {
            var stage = StartBattle();
            var troll = AddTroll(stage, "TrollFighterBrute", 3, 2);
            var viking = AddViking(stage, "VikingWarrior", 7, 2);

            int mojoBefore = 0;
            // Stops as soon as the viking dies or after 900 steps; the asserts below tell the two
            // cases apart.
            for (int frame = 0; frame < 900 && !viking.Dead; frame++)
            {
                // Read before every step, so when the loop stops on the killing frame, the
                // difference covers only that frame's mojo change and not income from earlier
                // frames.
                mojoBefore = stage.Mojo.Value;
                EngineLoop.Step();
            }

            Assert.True(viking.Dead);
            // The gain must equal the MojoReward of VikingWarrior's first level.
            Assert.Equal(Rules.Units["VikingWarrior"].Levels[0].Enemy.MojoReward, stage.Mojo.Value - mojoBefore);
            Assert.False(troll.Dead);
            Assert.True(troll.HitPoints < troll.MaxHitPoints, "the viking stopped at the troll and hit it");
            // A dead viking must also have left the registry, not just be flagged Dead.
            Assert.DoesNotContain(viking, stage.Registry.FindVikings());
            // Exactly one kill is recorded for the VikingWarrior rule in the player's progress.
            Assert.Equal(1, GameProgress.Instance.Data.VikingKillCounts["VikingWarrior"]);
        }

        [Fact]
        public void ShieldBuffAbsorbsHitsBeforeHealth()
        {
            var stage = StartBattle();
            var troll = AddTroll(stage, "TrollRockShield", 4, 2);
            // The viking is in the troll's lane, two columns further right.
            AddViking(stage, "VikingWarrior", 6, 2);

            // The test never applies the shield buff, so the troll must gain it by itself, and it
            // starts at 50.
            Assert.True(EngineLoop.RunUntil(() => troll.Buffs.HasBuff("Shield"), 300));
            Assert.Equal(50, troll.Buffs.Shield);
            // Waits for the first damage that gets through to health.
            Assert.True(EngineLoop.RunUntil(() => troll.HitPoints < troll.MaxHitPoints, 900));

            // Hits of 20 take the shield from 50 to 30 and 10; the third passes 10 and ends it, and a
            // second hit in that frame passes whole.
            Assert.Equal(troll.MaxHitPoints - 10, troll.HitPoints);
            // HitShield returns the part of a hit it does not absorb, so with the shield used up
            // all 20 pass.
            Assert.Equal(20, troll.Buffs.HitShield(20));
            // Removal of the emptied buff is checked only after a further step.
            EngineLoop.Step();
            Assert.False(troll.Buffs.HasBuff("Shield"));
        }

        [Fact]
        public void HasteScalesAnAttacksFinishTimeOnce()
        {
            var stage = StartBattle();
            var troll = AddTroll(stage, "TrollFighterBrute", 3, 2);
            troll.Buffs.ApplyBuff("Haste", 30);

            // Haste's bonus of 0.5 scales times by 1 / 1.5: the cast time 1 less the charge-up 0.3 leaves 0.7 / 1.5.
            Assert.Equal(0.7f / 1.5f, troll.AI.GetAbility("Attack").FinishTime, 3);
        }

        [Fact]
        public void LaneProjectilesHitTheLaneAndTheLanesBesideIt()
        {
            var stage = StartBattle();
            // One slingshot troll sits at the left end of the middle lane. There is one viking in
            // that lane and one in each lane beside it, all three in column 5.
            AddTroll(stage, "TrollSlingshotMulti", 0, 2);
            var above = AddViking(stage, "VikingWarrior", 5, 1);
            var inLane = AddViking(stage, "VikingWarrior", 5, 2);
            var below = AddViking(stage, "VikingWarrior", 5, 3);

            // Three projectiles must be in the registry at the same moment, one for each lane.
            Assert.True(EngineLoop.RunUntil(() => stage.Registry.FindProjectiles().Count == 3, 300));
            Assert.True(EngineLoop.RunUntil(() => new[] { above, inLane, below }.All(v => v.HitPoints < 100), 120));
            // All three end at the same 80, so the side lanes take the same damage as the middle
            // lane.
            Assert.All(new[] { above, inLane, below }, v => Assert.Equal(80, v.HitPoints));
        }

        /// <summary>
        /// The shipped boss level, generated and played by frames, spawns Thor and Odin with their AIs: Thor's
        /// lightning strikes every troll, and Odin's intro raises his ice wall and summons his einherjar.
        /// </summary>
        [Fact]
        public void BossLevelSpawnsThorAndOdinWhoseAIsAct()
        {
            var stage = StartBattle("Forest1_3");
            // One troll in column 0 of each lane from 0 to 4, so a strike that reaches every troll
            // reaches all five lanes.
            var trolls = Enumerable.Range(0, 5).Select(lane => AddTroll(stage, "TrollFighterBrute", 0, lane)).ToList();
            // Returns null until a viking with that rule name is in the registry.
            Viking Boss(string name) => stage.Registry.FindVikings().FirstOrDefault(v => v.UnitRule.Name == name);
            Assert.True(EngineLoop.RunUntil(() => Boss("VikingThor") != null && Boss("VikingOdin") != null, 300));
            var thor = Boss("VikingThor");
            var odin = Boss("VikingOdin");
            Assert.IsType<ThorAI>(thor.AI);
            Assert.IsType<OdinAI>(odin.AI);

            Assert.True(EngineLoop.RunUntil(() => thor.AI.GetAbility("LightningMass").Used, 300));
            Assert.All(trolls, troll => Assert.True(troll.HitPoints < troll.MaxHitPoints));
            // The count is taken before the summon is seen, and the assert below only needs it to
            // rise.
            int vikings = stage.Registry.FindVikings().Count;
            Assert.True(EngineLoop.RunUntil(() => odin.AI.GetAbility("SummonEinherjars0").Used, 300));
            // By the time the summon has been used, the ice wall must already have been used as
            // well.
            Assert.True(odin.AI.GetAbility("IceWall").Used);
            Assert.True(stage.Registry.FindVikings().Count > vikings);
        }

        [Fact]
        public void SpellCostsGemsAndHitsTheVikingsUnderIt()
        {
            var stage = StartBattle();
            var target = AddViking(stage, "VikingWarrior", 6, 2);
            var other = AddViking(stage, "VikingWarrior", 6, 3);
            // Gem balance before the spell, used to measure its cost.
            int gems = Currencies.Get(Currency.Gem);

            // Cast at the target's own position with the tutorial Pyroblast rule.
            stage.UseSpell(target.Position, Upgrades.UpgradeRule("TutorialPyroblast"));

            Assert.Equal(gems - 10, Currencies.Get(Currency.Gem));
            Assert.True(target.Dead);
            // The second viking is one lane lower in the same column and keeps its full 100.
            Assert.Equal(100, other.HitPoints);
        }

        [Fact]
        public void SellingATrollRefundsItsMojo()
        {
            var stage = StartBattle();
            var rule = Upgrades.UpgradeRule("TrollFighterBrute");
            int mojo = stage.Mojo.Value;
            // This call leaves out the final argument that the AddTroll helper passes, and placing
            // through it costs the rule's 100 mojo.
            var troll = stage.AddTroll(rule, new Grid(2, 2));
            Assert.Equal(mojo - 100, stage.Mojo.Value);

            stage.SellTroll(troll);

            // Full health and sell factor 0.5: half the cost of 100 comes back.
            Assert.Equal(mojo - 50, stage.Mojo.Value);
            // The sold troll also leaves the registry.
            Assert.DoesNotContain(troll, stage.Registry.FindTrolls());
        }
    }
}
