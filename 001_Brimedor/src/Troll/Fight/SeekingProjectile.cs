/*
 * Drives a homing projectile through a timed state machine. It flies straight right for one
 * second, then steers toward its target, and circles while it searches when that target is lost.
 * After two seconds without a target it steers at random field points and bursts one second later.
 * Each update moves it, drags an area matcher to its position and, on the first frame any enemy
 * falls inside, applies the rule's effects to every enemy found and asks the stage to destroy it.
 * Initialize must run before updates because it sets the rule, matcher and target.
 */
using System;
using System.Linq;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;


public class SeekingProjectile : Projectile {

    /// <summary>
    /// Ahead flies straight, Seeking steers to EffectTarget, Retargeting circles while no target is
    /// found, and Suicide steers at random points until it bursts. SetMode resets stateTime on each
    /// change.
    /// </summary>
    private enum Mode {
        Ahead,
        Seeking,
        Retargeting,
        Suicide
    }

    public Transform Model;

    public Vector2 From;
    private Mode mode;

    private Vector2 initPosition;
    private Vector3 initModelPosition;
    private float stateTime;

    public GameObject ImpactPrefab;

    private IUnitMatcher unitMatcher;

    public Action Destroyed;

    private Vector2 velocity;

    /// <summary>
    /// Shared counter incremented in every Awake, so each projectile gets a distinct sortOrder that
    /// GetZ uses as the depth tie-break.
    /// </summary>
    private static int gSortOrder;
    private int sortOrder;

    private int seekingRotationDirection = 1;
    /// <summary>
    /// Flipped on every Initialize, so successive projectiles take -1, 1, -1 and circle in opposite
    /// directions when they lose their target.
    /// </summary>
    private static int nextSeekingProjectileRotationDirection = -1;

    private Unit Attacker { get; set; }
    private ProjectileRule Rule { get; set; }

    private IEffectTarget EffectTarget { get; set; }

    public override void Awake() {
      base.Awake();
      this.sortOrder = gSortOrder++;

      if (this.Model != null) {
        this.initModelPosition = this.Model.localPosition;
      }
    }

    public override void Initialize(IEffectSource caster, IEffectTarget effectTarget, ApplySpawnRule spawn, int rowShift) {
      // set the direction.
      this.seekingRotationDirection = nextSeekingProjectileRotationDirection;
      nextSeekingProjectileRotationDirection = -nextSeekingProjectileRotationDirection;

      this.EffectTarget = effectTarget;
      this.Side = caster.Side;
      this.EnemySide = caster.EnemySide;
      this.Rule = spawn.Projectile;
      if (caster.Unit != null) {
        this.Attacker = caster.Unit;
        this.DamageBonus = caster.Unit.DamageBonus;
        this.CriticalChance = caster.Unit.CriticalChance;
      }

      // Start in Ahead with velocity along +x at the rule speed; for example, Speed 5 moves the
      // projectile 5 units right per second for the first second.
      this.SetMode(Mode.Ahead);
      this.initPosition = Vector2.zero;
      this.velocity = new Vector2(this.Rule.Speed, 0);

      if (this.Model) {
        this.Model.localPosition = this.initModelPosition;
      }

      // Snap the launch x to the attacker's projectile point while keeping the current y row.
      if (this.Attacker && this.Attacker.ProjectilePoint) {
        this.initPosition = this.Transform.position;
        this.Position = new Vector2(this.Attacker.ProjectilePoint.position.x, this.initPosition.y);
      }
      this.From = this.Transform.position;
      // Built once at the launch point with Facing.Right and reused by retargeting searches, while
      // hits build a fresh source at the hit position.
      this.source = new ProjectileEffectSource(this.From, this.Side, this.DamageBonus, this.CriticalChance, Facing.Right);

      // Covers the rule's targeting width and height on the enemy side; PausableUpdate moves it to
      // the current position every frame.
      this.unitMatcher = Matchers.CreateAreaMatcher(
        this.Source,
        this.Position,
        this.Rule.Targeting.Width,
        this.Rule.Targeting.Height,
        this.EnemySide,
        this.Rule.Targeting.Selection
      );
    }

    protected override float GetZ(int gridX, int gridY) {
      return ZSorter.GetZ(gridY, 1, this.sortOrder);
    }

    protected override void PausableUpdate() {
      this.MoveSeeking();
      this.unitMatcher.MoveTo(this.Position);
      var enemies = PausableSingleton<Stage>.Instance.Registry.FindUnits(this.unitMatcher).ToList();
      // If nothing overlaps yet, keep flying; otherwise hit everything found this frame and end.
      if(enemies.Count == 0) {
        return;
      }

      this.HitEnemies(enemies);
      this.OnEndAchieved();
    }

    void MoveSeeking() {
      this.stateTime += Time.deltaTime;

      this.Position += this.velocity * Time.deltaTime;

      // Turn the transform to face along the current velocity.
      this.transform.rotation = Quaternion.FromToRotation(Vector2.right, this.velocity);

      switch (this.mode) {
        case Mode.Ahead:
          if (this.stateTime > 1) {
            this.SetMode(Mode.Seeking);
          }
          break;
        case Mode.Seeking:
          if (this.EffectTarget.HasTarget) {
            var destVel = (this.EffectTarget.Position - this.Position).normalized * this.Rule.Speed;
            // Turn at most deltaTime radians per frame, about one radian per second, so the path
            // curves instead of snapping toward the target.
            this.velocity = Vector3.RotateTowards(
              this.velocity, 
              destVel, 
              Time.deltaTime,
              this.Rule.Speed);
          } else {
            // The target is lost, so search again from the launch source; if nothing is found,
            // reverse the circling direction and start circling.
            this.EffectTarget = Targeting.FindTarget(this.source, this.Rule.Retargeting, null);
            if(!this.EffectTarget.HasTarget) {
              this.seekingRotationDirection = -this.seekingRotationDirection;
              this.SetMode(Mode.Retargeting);
            }
          }
          break;
        case Mode.Retargeting:
          // Keep turning the velocity at a fixed rate while searching; after two seconds one more
          // search chooses between Seeking and Suicide.
          this.velocity = this.velocity.Rotate(Time.deltaTime * 180 * this.seekingRotationDirection);
          if (this.stateTime > 2) {
            this.EffectTarget = Targeting.FindTarget(this.source, this.Rule.Retargeting, null);
            this.SetMode(this.EffectTarget.HasTarget ? Mode.Seeking : Mode.Suicide);
          }
          break;
        case Mode.Suicide:
          // A new random field point is picked each frame and steered at, up to PI radians per
          // second; after one second the projectile bursts wherever it is.
          this.EffectTarget = new PositionEffectTarget(PausableSingleton<Stage>.Instance.Field.RandomValue);
          var suicideVel = (this.EffectTarget.Position - this.Position).normalized * this.Rule.Speed;
          this.velocity = Vector3.RotateTowards(
            this.velocity,
            suicideVel,
            Time.deltaTime * Mathf.PI, // don't let rotate more than PI radians per second
            this.Rule.Speed);
          if(this.stateTime > 1) {
            this.Impact();
            this.OnEndAchieved();
          }
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    private void SetMode(Mode newMode) {
      this.mode = newMode;
      this.stateTime = 0;
    }

    void HitEnemies(System.Collections.Generic.List<Unit> enemies) {
      var effectSource = new ProjectileEffectSource(
        this.Position,
        this.Side,
        this.DamageBonus,
        this.CriticalChance,
        this.Facing);

      foreach(var enemy in enemies) {
        // Each matched enemy receives the rule's effects and its own impact effect.
        PausableSingleton<GameEffects>.Instance.ApplyEffects(effectSource, enemy.Target, this.Rule.Effects);
        this.Impact();
      }
    }

    private void OnEndAchieved() {
      // The stage removes the projectile before the Destroyed callback runs.
      PausableSingleton<Stage>.Instance.DestroyProjectile(this);
      if(Destroyed != null) {
        this.Destroyed();
      }
    }

    private void Impact() {
      if(this.ImpactPrefab != null) {
        var impact = PoolService.Get<AutoPoolParticleSystem>(this.ImpactPrefab, AssetHelper.GetGroup("Impact"));
        impact.Prefab = this.ImpactPrefab;
        // Spawn a pooled particle system at the projectile position plus the model's starting
        // local offset; without an ImpactPrefab only an error is logged.
        impact.transform.position = this.Transform.position + this.initModelPosition;
      } else {
        Log.Error("Game", ErrorCode.PrefabIsNotAssigned, this + " has null ImpactPrefab.", this.Name, this.GameObject);
      }
    }

    public void OnDestroy() {
    }
  }
