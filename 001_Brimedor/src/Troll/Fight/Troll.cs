/*
 * Extends the unit with troll-side fight behaviour, acting only while the stage exists and is
 * fighting. It plays or stops the ready effect to match the AI's active ability state and kills
 * the troll as a sacrifice once its grid x is left of the field minimum. It also regenerates
 * health and records the loss in stage stats before the base death handling.
 */
using Brimedor;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;


public class Troll : Unit {

  public Effect ReadyEffect;

  private float lastRegenTime;

  private string activeAbilityType;

  public string ActiveAbilityType { 
    get {
      // Looked up from the current level rule on every read; it is null when that rule or its
      // player part is missing.
      var unitRule = UnitService.GetCurrentUnitLevelRule(UnitRule.Name);
      return unitRule != null && unitRule.Player != null ? unitRule.Player.ActiveAbility : null;
    }
  }

  public TrollAI AI { get { return base.AI as TrollAI; } }

  protected override float GetZ(int gridX, int gridY) {
    // Uses layer 3 with grid x as the tie-break, where seeking projectiles use layer 1.
    return ZSorter.GetZ(gridY, 3, gridX);
  }

  public override UnitSide Side { get { return UnitSide.Trolls; } }

  public float MojoCost { get { return this.Rule == null ? 0 : this.Rule.MojoCost; } }

  public bool Unsellable { get
    {
      return this.Rule != null && this.Rule.Player != null && this.Rule.Player.Unsellable;
    }
  }

  public override bool ReservesGrid { get { return true; } }

  protected override void PausableUpdate() {
    if (!PausableSingleton<Stage>.HasInstance()
      || !PausableSingleton<Stage>.Instance.Fight) {
      return;
    }

    base.PausableUpdate();

    if(this.AI.IsActiveAbilityReady) {
      if (this.ReadyEffect != null && this.ReadyEffect.Prefab && !this.ReadyEffect.Playing) {
        this.ReadyEffect.Play();
      }
    } else {
      if (this.ReadyEffect != null && this.ReadyEffect.Playing) {
        this.ReadyEffect.Stop();
      }
    }

    if (this.Grid.x < PausableSingleton<Stage>.Instance.Field.Min.x) {
      this.Kill(Death.Sacrifice, null);
    }

    if (this.RegenerationHealthPerSecond > 0) {
      this.Regenerate();
    }

  }

  private void Regenerate() {
    // Skipped at full health. Otherwise it heals once per stage second after the regeneration
    // delay since the last hit; for example, a last hit at 10 with delay 3 gives a first heal
    // after time 13, then at most one per second.
    if (!Mathf.Approximately(this.HealthPercent, 1)) {
      if (PausableSingleton<Stage>.Instance.Time > this.LastHitTime + this.RegenerationDelay &&
          PausableSingleton<Stage>.Instance.Time > this.lastRegenTime + 1) {
        this.lastRegenTime = PausableSingleton<Stage>.Instance.Time;
        this.Heal(this.RegenerationHealthPerSecond);
      }
    }
  }

  protected override void OnDie(DeathArgs args) {
    Singleton<StageStats>.Instance.TrollLost(this.UnitRule);

    base.OnDie(args);
  }
}
