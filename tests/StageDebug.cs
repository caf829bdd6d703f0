using System;
using System.Linq;
using UnityEngine;
using Xunit;
namespace Tests {
public class StageDebugTests {
    [Fact]
    public void Debug1() {
        EngineLoop.Reset(); EngineLoop.RunInitializeOnLoadMethods(typeof(Stage).Assembly);
        Assert.NotNull(Rules.Instance);
        EngineLoop.Step();
        LoginSettings.PlayerId = Guid.NewGuid().ToString("N");
        DbPlayer player = null;
        LoginServer.Instance.LoggedInEvent += p => player = p;
        LoginServer.Instance.StartCoroutine(LoginServer.Instance.LoginPlayer());
        Assert.True(EngineLoop.RunUntil(() => player != null && GameProgress.IsLoaded, 300));
        var stage = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Battle/Stage"))).GetComponent<Stage>();
        stage.Generate(Levels.Get("Tutorial1_1"));
        Console.WriteLine(stage.GeneratedLevel.ToString());
        stage.Play();
        EngineLoop.RunUntil(() => stage.IsPlaying, 100);
        var troll = stage.AddTroll(Upgrades.UpgradeRule("TrollSlingshotMulti"), new Grid(0, 2));
        Console.WriteLine("troll " + troll + " " + troll.Position + " hp" + troll.HitPoints + " rule " + troll.Rule + " abilities " + troll.Rule.Abilities.Count + " ai " + troll.AI);
        for (int i = 0; i < 60; i++) {
            EngineLoop.RunFrames(10);
            var v = stage.Registry.FindVikings();
            Console.WriteLine($"f{i*10} t={stage.Time:F1} playing={stage.IsPlaying} fight={stage.Fight} stopped={stage.Stopped} mojo={stage.Mojo.Value} vikings={v.Count} " + string.Join(";", v.Select(x => x.name + "@" + x.Position + " hp" + x.HitPoints)) + " troll hp" + troll.HitPoints + " dead " + troll.Dead + " projectiles " + stage.Registry.FindProjectiles().Count + " src " + troll.Source.Position + troll.Source.Facing + troll.Source.EnemySide + " vb " + string.Join(",", v.Select(x => x.Bounds.ToString() + x.Side + x.Dead)) + " m " + string.Join(",", v.Select(x => { var t = troll.Rule.Abilities["Attack"].Targeting; var m = Matchers.CreateRangeMatcher(troll.Source, t, TrollsModel.Rules.UnitSide.Vikings, t.Selection, null); return m.Match(x) + " " + m + " sel " + t.Selection + " mode " + t.Mode + " fr " + t.FrontRange + " targ " + x.Targetable + " found " + stage.Registry.FindUnits(m).Count(); })) + " abil " + string.Join(",", troll.GetComponents<Ability>().Select(a => a.GetType().Name + " ready=" + a.IsReady + " dis=" + a.Disabled + " valid=" + a.IsValid() + " prio=" + a.Priority)) + " canatt " + troll.CanAttack + " stun " + troll.Stunned + " facing " + troll.Facing + " locked " + troll.Locked);
        }
    }
}}
