/*
 * Tests for the shared game infrastructure: pausable coroutines, pooled objects, the save game's
 * round trip and server upload, and the singleton lookup. Each test drives the game only by
 * stepping EngineLoop frames and polling conditions, and the constructor resets EngineLoop so
 * every test starts from an empty world. The small component classes at the top give the tests
 * coroutines whose effects can be counted, and three singleton subtypes that reach their instance
 * in different ways.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tick raises Ticks once for every frame its coroutine runs, so a Ticks value that stays the
    /// same across frames shows the coroutine is halted; WaitHalfSecond sets Waited only after the
    /// behaviour's own half-second wait ends.
    /// </summary>
    public class PausableProbe : PausableCoroutineBehaviour
    {
        public int Ticks;
        public bool Waited;

        public IEnumerator Tick()
        {
            while (true)
            {
                Ticks++;
                yield return null;
            }
        }

        public IEnumerator WaitHalfSecond()
        {
            // This is the base behaviour's WaitForSeconds method, not the UnityEngine class, and
            // the test expects its timer to stop while the probe is paused.
            yield return WaitForSeconds(0.5f);
            Waited = true;
        }
    }

    public class RegisteredSingleton : Singleton<RegisteredSingleton>
    {
    }

    /// <summary>
    /// The empty Awake override leaves out the base Awake, and the test expects HasInstance to stay
    /// false after this component is added, until Instance first looks it up.
    /// </summary>
    public class UnregisteredSingleton : Singleton<UnregisteredSingleton>
    {
        public override void Awake()
        {
        }
    }

    public class CreatedSingleton : Singleton<CreatedSingleton>
    {
    }

    /// <summary>
    /// The shared infrastructure: pausing, pooling, the save game and the singleton lookup.
    /// </summary>
    public class InfrastructureTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this reset runs before each one.
        /// </summary>
        public InfrastructureTests()
        {
            EngineLoop.Reset();
        }

        [Fact]
        public void PausedCoroutineAndWaitForSecondsDoNotAdvance()
        {
            var probe = new GameObject("Probe").AddComponent<PausableProbe>();
            probe.StartPausableCoroutine(probe.Tick());
            probe.StartPausableCoroutine(probe.WaitHalfSecond());
            // Three frames let Tick run at least once, so the later comparisons start from a
            // nonzero count.
            EngineLoop.RunFrames(3);
            Assert.True(probe.Ticks > 0);

            probe.Pause();
            int ticks = probe.Ticks;
            // During sixty paused frames, Ticks must not move, the half-second wait must not
            // finish and the probe's deltaTime must read 0.
            EngineLoop.RunFrames(60);
            Assert.Equal(ticks, probe.Ticks);
            Assert.False(probe.Waited);
            Assert.Equal(0f, probe.deltaTime);

            probe.Resume();
            // RunUntil returns whether the condition became true within the given number of
            // frames, here 30.
            Assert.True(EngineLoop.RunUntil(() => probe.Waited, 30));
            Assert.True(probe.Ticks > ticks);

            // The global pause runs through the Pause singleton's counter rather than through the
            // probe; PauseAll must turn true with the count raised, and StopPause(true) must let
            // ticking start again.
            Pause.Instance.PauseCount++;
            Assert.True(PausableCoroutineBehaviour.PauseAll);
            ticks = probe.Ticks;
            EngineLoop.RunFrames(5);
            Assert.Equal(ticks, probe.Ticks);
            Pause.Instance.StopPause(true);
            EngineLoop.RunFrames(2);
            Assert.True(probe.Ticks > ticks);
        }

        [Fact]
        public void PutObjectComesBackFromThePool()
        {
            var prefab = new GameObject("PooledPrefab");
            var parent = new GameObject("Parent").transform;

            // A Get with a position places the new object under the given parent at that local
            // position.
            GameObject first = PoolService.Get(prefab, parent, new Vector3(1f, 2f, 0f));
            Assert.Same(parent, first.transform.parent);
            Assert.Equal(new Vector3(1f, 2f, 0f), first.transform.localPosition);

            // Put deactivates the object and keeps it for its prefab, so the next Get for the same
            // prefab hands back that exact object, active again.
            PoolService.Put(prefab, first);
            Assert.False(first.activeSelf);
            Assert.Same(first, PoolService.Get(prefab, parent));
            Assert.True(first.activeSelf);

            // PoolService.Destroy also returns the object to the pool: Instantiate gives back the
            // same object, and the count kept under the prefab's name stays at 1.
            PoolService.Destroy(first);
            Assert.Same(first, PoolService.Instantiate(prefab));
            Assert.Equal(1, PoolService.InstantiateCount["PooledPrefab"]);
        }

        [Fact]
        public void SavedProgressLoadsBackTheSame()
        {
            var completedAt = new DateTime(2020, 5, 1, 12, 0, 0, DateTimeKind.Utc);
            // Load(null) starts from empty progress, as the check after the reload below shows.
            GameProgress.Instance.Load(null);
            var data = GameProgress.Instance.Data;
            data.LevelsCompleted.Add("Forest1_1");
            data.LevelsUnlocked.Add("Forest1_2");
            data.Tutorial.LastCompletedUtcTimes["Tutorial1"] = completedAt;
            data.UnitPlaceCounts["TrollFighterBrute"] = 3;
            data.LevelTypeWinCounts[LevelType.Campaign] = 2;
            GameProgress.Experience = 150;
            GameProgress.Instance.AddLocationViewed(LocationType.UGVillage);
            GameProgress.Instance.AddArmy(new ArmyRule { Name = "Default" }).Units.Add("TrollFighterBrute");

            // Between saving and loading the string, progress is reset to empty, so every value
            // checked afterwards must come from the save string itself.
            string saveGame = GameProgress.Instance.ToSaveGame();
            GameProgress.Instance.Load(null);
            Assert.Empty(GameProgress.Instance.Data.LevelsCompleted);

            GameProgress.Instance.Load(saveGame);
            data = GameProgress.Instance.Data;
            Assert.Equal(new List<string> { "Forest1_1" }, data.LevelsCompleted);
            Assert.Equal(new List<string> { "Forest1_2" }, data.LevelsUnlocked);
            Assert.Equal(completedAt, data.Tutorial.LastCompletedUtcTimes["Tutorial1"]);
            // Some values are read back through the static GameProgress properties instead of
            // Data, so those properties must reflect the loaded data.
            Assert.Equal(3, GameProgress.UnitPlaceCounts["TrollFighterBrute"]);
            Assert.Equal(2, GameProgress.LevelTypeWinCounts[LevelType.Campaign]);
            Assert.Equal(150, GameProgress.Experience);
            Assert.True(GameProgress.Instance.IsLocationViewed(LocationType.UGVillage));
            Assert.Equal("TrollFighterBrute", GameProgress.Instance.Armies.Find(army => army.Name == "Default").Units[0]);
        }

        [Fact]
        public void ChangedProgressIsUploadedAsTheAccountsSaveGame()
        {
            Assert.NotNull(Rules.Instance);
            DbPlayer player = null;
            // The handler records the player that the login coroutine reports; waiting for a
            // non-null player means the login has finished.
            LoginServer.Instance.LoggedInEvent += p => player = p;
            LoginServer.Instance.StartCoroutine(LoginServer.Instance.LoginPlayer());
            Assert.True(EngineLoop.RunUntil(() => player != null, 300));

            GameProgress.Instance.Data.LevelsCompleted.Add("Forest1_3");
            // SetDirty must lead to an upload: the test polls the server account until its
            // SaveGame decodes to progress holding the new level.
            GameProgress.Instance.SetDirty();
            var account = TestGame.Server.Accounts[player._id];
            Assert.True(EngineLoop.RunUntil(() => !string.IsNullOrEmpty(account.SaveGame)
                && Protobufs.ToData<GameProgressData>(account.SaveGame).LevelsCompleted.Contains("Forest1_3"), 300));

            // Reloading from the server's copy proves the uploaded string loads back into the
            // game.
            GameProgress.Instance.Load(null);
            GameProgress.Instance.Load(account.SaveGame);
            Assert.Contains("Forest1_3", GameProgress.Instance.Data.LevelsCompleted);
        }

        [Fact]
        public void SingletonIsTheRegisteredOneElseFoundElseCreated()
        {
            // A singleton that registers itself in Awake is known as soon as its component is
            // added.
            var registered = new GameObject("Registered").AddComponent<RegisteredSingleton>();
            Assert.True(RegisteredSingleton.HasInstance());
            Assert.Same(registered, RegisteredSingleton.Instance);

            var found = new GameObject("Found").AddComponent<UnregisteredSingleton>();
            Assert.False(UnregisteredSingleton.HasInstance());
            Assert.Same(found, UnregisteredSingleton.Instance);
            Assert.True(UnregisteredSingleton.HasInstance());

            // With no instance anywhere, Instance makes one on a new GameObject named after the
            // type, and later calls return that same one.
            Assert.False(CreatedSingleton.HasInstance());
            var created = CreatedSingleton.Instance;
            Assert.NotNull(created);
            Assert.Equal("CreatedSingleton", created.gameObject.name);
            Assert.Same(created, CreatedSingleton.Instance);

            // Destroy takes effect only after a frame, so the test steps once before checking that
            // the registration is gone.
            UnityEngine.Object.Destroy(registered.gameObject);
            EngineLoop.Step();
            Assert.False(RegisteredSingleton.HasInstance());
        }
    }
}
