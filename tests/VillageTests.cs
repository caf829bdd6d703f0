/*
 * Runs the village economy against the test server: each test logs in a fresh account through
 * LogIn, changes upgrades, mines, currencies, achievements, offers, daily gems or the league, and
 * polls EngineLoop until the server's answer shows up in the game's state. PassTime moves the
 * server's clock and the game's clock together, so that timed work such as upgrades, mine output
 * and daily gems looks equally due on both sides. The constructor resets EngineLoop before every
 * test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor.Village;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The village and its economy against the game-server stand-in: upgrades and workers, mines,
    /// currencies, achievements, experience, offers, daily gems, timed events and the league.
    /// </summary>
    public class VillageTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the reset runs before each one.
        /// </summary>
        public VillageTests()
        {
            EngineLoop.Reset();
        }

        /// <summary>
        /// Logs a new account in (or the given one again), with the achievement list built from the rules first.
        /// </summary>
        private static DbPlayer LogIn(string playerId = null)
        {
            // The rules must exist before the achievement list is built from them.
            Assert.NotNull(Rules.Instance);
            // Clearing the list first keeps achievements from an earlier login out of it; the step
            // gives the achievements component a frame before the login starts.
            Achievements.CurrentAchievements.Clear();
            Assert.NotNull(Achievements.Instance);
            EngineLoop.Step();
            LoginSettings.PlayerId = playerId ?? Guid.NewGuid().ToString("N");
            DbPlayer player = null;
            // Each call adds a new handler that captures only this login's player.
            LoginServer.Instance.LoggedInEvent += p => player = p;
            LoginServer.Instance.StartCoroutine(LoginServer.Instance.LoginPlayer());
            Assert.True(EngineLoop.RunUntil(() => player != null, 300));
            return player;
        }

        /// <summary>
        /// Moves the server's and the game's clocks on together.
        /// </summary>
        private static void PassTime(int seconds)
        {
            // Moving only one clock would leave the server and the game disagreeing about how much
            // time has passed.
            TestGame.Server.TimeShift += TimeSpan.FromSeconds(seconds);
            Clock.UtcNow = Clock.UtcNow.AddSeconds(seconds);
        }

        [Fact]
        public void StartedUpgradeTakesItsCostAndAWorkerCompletesAndIsCollected()
        {
            LogIn();
            var upgrades = Upgrades.Instance;
            var mine = upgrades.Upgrade("GoldMine1");
            int gold = Currencies.Get(Currency.Gold);
            var events = new List<string>();
            Action<Upgrade> started = u => events.Add("started " + u.UpgradeName);
            Action<Upgrade> completed = u => events.Add("completed " + u.UpgradeName);
            Upgrades.UpgradeStarted += started;
            Upgrades.UpgradeCompleted += completed;
            try
            {
                // A new account starts with exactly one building worker, and GoldMine1's first
                // upgrade costs 200 gold.
                Assert.True(upgrades.CanUpgrade(mine));
                Assert.Equal(1, upgrades.AvailableWorkers(UpgradeType.Building));
                upgrades.StartUpgrade(mine);
                Assert.True(EngineLoop.RunUntil(() => events.Contains("started GoldMine1"), 300));
                Assert.Equal(gold - 200, Currencies.Get(Currency.Gold));
                Assert.Equal(0, upgrades.AvailableWorkers(UpgradeType.Building));
                // With the only worker busy, the same mine cannot be upgraded again.
                Assert.False(upgrades.CanUpgrade(mine));

                // Sixty-one seconds is enough time for the test to expect the upgrade to be
                // finished.
                PassTime(61);
                Assert.True(EngineLoop.RunUntil(() => events.Contains("completed GoldMine1"), 30));
                Assert.True(upgrades.CanCollect(mine));
                upgrades.CollectUpgrade(mine);
                // Collecting raises the mine to level 2, clears its started and completed flags
                // and frees the worker.
                Assert.True(EngineLoop.RunUntil(() => mine.Level == 2, 300));
                Assert.False(mine.Started || mine.Completed);
                Assert.Equal(1, upgrades.AvailableWorkers(UpgradeType.Building));
            }
            finally
            {
                Upgrades.UpgradeStarted -= started;
                Upgrades.UpgradeCompleted -= completed;
            }
        }

        [Fact]
        public void SpeedUpCostsTheGemsOfTheTimeLeftAndCollects()
        {
            LogIn();
            var upgrades = Upgrades.Instance;
            var barracks = upgrades.Upgrade("Barracks");
            upgrades.StartUpgrade(barracks);
            Assert.True(EngineLoop.RunUntil(() => barracks.Started, 300));

            // Thirty seconds in, the barracks upgrade is still running, so its cost is now a gem
            // price for the time left.
            PassTime(30);
            Assert.True(barracks.Started);
            int gems = Currencies.Get(Currency.Gems);
            var cost = upgrades.UpgradeCost(barracks);
            Assert.Equal(Currency.Gems, cost.Type);
            Assert.Equal(GemCost.SecondsToGems(Upgrades.SecondsLeft(barracks)), cost.Value);
            // The speed-up must charge exactly that price and finish the upgrade at level 2.
            InProgress.SpeedUpIfWeCanAfford(barracks, null);
            Assert.True(EngineLoop.RunUntil(() => barracks.Level == 2, 300));
            Assert.Equal(gems - cost.Value, Currencies.Get(Currency.Gems));
        }

        [Fact]
        public void RequiredUpgradeHoldsBackTheUnlock()
        {
            LogIn();
            var upgrades = Upgrades.Instance;
            var tower = upgrades.Upgrade("WizardTower");
            // The wizard tower needs Barracks at level 2, so it can't be unlocked yet.
            var required = upgrades.RequiredUpgrade(tower);
            Assert.Equal("Barracks", required.Upgrade.UpgradeName);
            Assert.Equal(2, required.Level);
            Assert.False(upgrades.CanUnlock(tower));
            // A new account has no spell worker and one unit worker.
            Assert.Equal(0, upgrades.AvailableWorkers(UpgradeType.Spell));
            Assert.Equal(1, upgrades.AvailableWorkers(UpgradeType.Unit));
        }

        [Fact]
        public void FullMineStopsAtItsCapacityAndHarvestsIntoGold()
        {
            LogIn();
            var mine = Upgrades.Instance.Upgrade("GoldMine1");
            int gold = Currencies.Get(Currency.Gold);
            // After 100 seconds the mine holds 100 gold, or 101 where timing adds one, which is
            // below its capacity.
            PassTime(100);
            Assert.InRange(mine.HarvestAmount.Value, 100, 101);
            Assert.False(Harvest.Instance.IsMineFull(mine));

            // After 1100 seconds in all, the mine stops at its capacity of 500; gold storage is
            // 2000, so all 500 can be harvested.
            PassTime(1000);
            Assert.Equal(500, mine.HarvestAmount.Value);
            Assert.True(Harvest.Instance.IsMineFull(mine));
            Assert.Equal(2000, Harvest.Instance.Storage(Currency.Gold));
            Assert.Equal(500, Harvest.Instance.CanHarvest(Currency.Gold));
            Harvest.Instance.HarvestUpgrade(mine);
            // Harvesting adds the 500 to gold, empties the mine and counts the 500 as gathered
            // gold.
            Assert.True(EngineLoop.RunUntil(() => Currencies.Get(Currency.Gold) == gold + 500, 300));
            Assert.Equal(0, mine.HarvestAmount.Value);
            Assert.Equal(500, Currencies.Gathered(Currency.Gold));
        }

        [Fact]
        public void AchievementReachesALevelAndItsRewardIsCollected()
        {
            LogIn();
            // The Experience component gets a frame to start before the achievement is collected,
            // and the last check below expects the achievement's experience to be added.
            new GameObject("Experience").AddComponent<Experience>();
            EngineLoop.Step();
            int experience = GameProgress.Experience;
            var achievement = Achievements.Get("GatherGold");
            Assert.Equal(0, achievement.CurrentLevel);
            // Filling the mine and harvesting it gathers 500 gold, which is what GatherGold's
            // first level needs.
            PassTime(1000);
            Harvest.Instance.HarvestUpgrade(Upgrades.Instance.Upgrade("GoldMine1"));
            Assert.True(EngineLoop.RunUntil(() => Currencies.Gathered(Currency.Gold) == 500, 300));

            // Progress is recalculated only when UpdateProgress is called.
            Achievements.UpdateProgress();
            Assert.Equal(1, achievement.CurrentLevel);
            Assert.True(achievement.Finished);
            Assert.True(Achievements.IsCollectable("GatherGold", 1));
            int gems = Currencies.Get(Currency.Gems);
            AchievementLevelRule collected = null;
            Action<AchievementLevelRule> onCollected = rule => collected = rule;
            Achievements.AchievementCollected += onCollected;
            try
            {
                Achievements.Instance.Collect(achievement);
                Assert.True(EngineLoop.RunUntil(() => collected != null, 300));
            }
            finally
            {
                Achievements.AchievementCollected -= onCollected;
            }
            // Collecting pays 5 gems and adds the achievement experience from the settings, and
            // the level can't be collected twice.
            Assert.Equal(gems + 5, Currencies.Get(Currency.Gems));
            Assert.True(Achievements.IsCollected("GatherGold", 1));
            Assert.False(achievement.Collectable);
            Assert.Equal(experience + Rules.Settings.Experience[ExperienceEventType.Achievement], GameProgress.Experience);
        }

        [Fact]
        public void TotalLevelsAchievementCountsEveryLevelOfTheType()
        {
            LogIn();
            Achievements.UpdateProgress();
            // Four buildings start at level 1 against a count of 6.
            Assert.Equal(4f / 6f, Achievements.Get("BuildingLevels").Progress, 3);
        }

        [Fact]
        public void OfferBoughtWithGemsChangesTheBalancesAndAnUnaffordableOneAsksForGems()
        {
            Brimedor.SceneService.Initilize();
            LogIn();
            var offers = new Dictionary<LocationType, Offer>();
            // Each store's list must hold exactly one offer; the callbacks arrive later, so the
            // test waits until both are in.
            Offers.Instance.Find(LocationType.GoldStore, list => offers[LocationType.GoldStore] = list.Single());
            Offers.Instance.Find(LocationType.WorkerStore, list => offers[LocationType.WorkerStore] = list.Single());
            Assert.True(EngineLoop.RunUntil(() => offers.Count == 2, 300));
            int gold = Currencies.Get(Currency.Gold);
            int gems = Currencies.Get(Currency.Gems);

            bool bought = false;
            // The gold store offer trades 10 gems for 1000 gold.
            Offers.Purchase(offers[LocationType.GoldStore], () => bought = true);
            Assert.True(EngineLoop.RunUntil(() => bought, 300));
            Assert.Equal(gold + 1000, Currencies.Get(Currency.Gold));
            Assert.Equal(gems - 10, Currencies.Get(Currency.Gems));

            var worker = offers[LocationType.WorkerStore];
            // The worker offer costs more than the account has.
            Assert.False(Currencies.Has(worker.Price));
            // Buying something the account can't afford opens the gem shop, asking for at least
            // 250 gems, and changes neither the workers nor the gems.
            Offers.Purchase(worker);
            EngineLoop.RunFrames(30);
            Assert.Equal(250, Brimedor.Village.Shop.GemShopPanel.Context.MinimumValue);
            Assert.Equal(1, Upgrades.Instance.Workers);
            Assert.Equal(gems - 10, Currencies.Get(Currency.Gems));
        }

        /// <summary>
        /// A new account has no daily gems (they are bought for real money): the collect is refused. Once the
        /// test's own call gives the stand-in's account its daily gems, they are collected once when due.
        /// </summary>
        [Fact]
        public void DailyGemsAreCollectedOnceWhenDue()
        {
            LogIn();
            PassTime(1);
            Assert.False(DailyGems.CanCollect());
            int collected = 0;
            Action onCollected = () => collected++;
            DailyGems.DailyGemsCollected += onCollected;
            try
            {
                DailyGems.Collect();
                EngineLoop.RunFrames(60);
                Assert.Equal(0, collected);

                var account = TestGame.Server.Accounts[LoginSettings.PlayerId];
                // The account's daily-gem fields are set directly on the server, and the second
                // login brings them into the game; one more second makes the collect due.
                account.DailyGemsAmount = 5;
                account.DailyGemsCollectAt = TestGame.Server.Now;
                account.DailyGemsUntil = TestGame.Server.Now.AddDays(7);
                LogIn(LoginSettings.PlayerId);
                PassTime(1);
                Assert.True(DailyGems.CanCollect());
                int gems = Currencies.Get(Currency.Gems);
                DailyGems.Collect();
                Assert.True(EngineLoop.RunUntil(() => collected == 1, 300));
                Assert.Equal(gems + 5, Currencies.Get(Currency.Gems));
                Assert.False(DailyGems.CanCollect());

                // A second collect in the same period is refused: the event count stays 1 and the
                // gems don't change.
                DailyGems.Collect();
                EngineLoop.RunFrames(60);
                Assert.Equal(1, collected);
                Assert.Equal(gems + 5, Currencies.Get(Currency.Gems));
            }
            finally
            {
                DailyGems.DailyGemsCollected -= onCollected;
            }
        }

        [Fact]
        public void GemPricesFollowTheConfiguredPoints()
        {
            // The gem prices come from points set in the rules, so the rules must be loaded first.
            Assert.NotNull(Rules.Instance);
            Assert.Equal(0, GemCost.SecondsToGems(0));
            // Thirty-minute-and-thirty-second waits cost 10 gems, and 550 gold costs 3.
            Assert.Equal(10, GemCost.SecondsToGems(1830));
            Assert.Equal(3, GemCost.GoldToGems(550));
        }

        [Fact]
        public void TimedEventsFollowTheAccountAgeAndTheLeagueIsJoined()
        {
            LogIn();
            // StarterRebate is offered to an account created just now and no longer to one created
            // five days ago.
            GameProgress.Instance.Data.UtcCreatedTime = Clock.UtcNow;
            Assert.Contains(TimedEvents.AllAvailableNow, rule => rule.Name == "StarterRebate");
            GameProgress.Instance.Data.UtcCreatedTime = Clock.UtcNow.AddDays(-5);
            Assert.DoesNotContain(TimedEvents.AllAvailableNow, rule => rule.Name == "StarterRebate");

            // Joining must give the account a league group id, and the sorted player list must
            // mark exactly one entry as this player.
            League.Instance.Join();
            Assert.True(EngineLoop.RunUntil(() => League.Instance.DbLeageGroup != null, 300));
            Assert.NotNull(LoginServer.Instance.Account.LeagueGroup.Id);
            Assert.Single(League.Instance.SortedPlayerList, player => player.Me);
        }
    }
}
