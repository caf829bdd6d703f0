/*
 * Moves a projectile across the stage on each pausable tick, finds enemy units in an area around
 * it and applies the rule's effects to them. Initialize resets all per-flight state and restores
 * the model's starting offset, so one instance can be flown again. Movement depends on the rule
 * type: straight (optionally angled and drifting between rows), seeking toward a fixed point, or
 * falling, where the model sinks toward its shadow near the end of the range. Hits are limited by
 * charges and never repeat on a unit. When charges run out or the range is passed, the projectile
 * is killed, or it turns back and is killed after passing its start if the rule returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class DefaultProjectile : Projectile
{
    /// <summary>
    /// Horizontal distance over which a Falling projectile's model drops to shadow height; it also
    /// gives MoveTime = 2 / Speed.
    /// </summary>
    private const float FallingDist = 2.0f;
    public Transform Model;
    public Vector2 From;
    public float MaxHeight;
    public float MoveTime;
    public Facing MoveFacing;
    public float Angle;
    public float Offset;
    public GameObject ImpactPrefab;
    public Action Destroyed;

    public Chain Chain;

    [SerializeField] private EntityShadow shadow;

    private float attackerX;
    private Vector3 localPosition;
    private float time;

    private int chargesLeft;

    private float initY;
    private bool endAchieved;
    private bool falling;
    private Vector2 initPosition;
    private Vector3 initModelPosition;

    /// <summary>
    /// Shared counter that gives each instance a distinct sortOrder in creation order, used by GetZ
    /// to order projectiles on the same row.
    /// </summary>
    private static int gSortOrder;
    private int sortOrder;
    private IUnitMatcher unitMatcher;
    private readonly List<Unit> unitsHit = new List<Unit>();

    public Vector2 To { get; private set; }
    public Unit Attacker { get; private set; }
    private ProjectileRule Rule { get; set; }

    public EntityShadow Shadow { get { return shadow; } set { shadow = value; } }
    private ProjectileDesc Desc { get { return base.Desc as ProjectileDesc; } }

    private float RowShift { get; set; }

    public override void Awake()
    {
        base.Awake();

        sortOrder = gSortOrder++;

        if (Model != null)
        {
            // Starting model offset, restored in Initialize and used as the impact offset.
            initModelPosition = Model.localPosition;
        }
    }

    public override void Initialize(IEffectSource caster, IEffectTarget effectTarget, ApplySpawnRule spawn, int rowShift)
    {
        Side = caster.Side;
        EnemySide = caster.EnemySide;
        Rule = spawn.Projectile;

        if (caster.Unit != null)
        {
            Attacker = caster.Unit;
            DamageBonus = caster.Unit.DamageBonus;
            CriticalChance = caster.Unit.CriticalChance;
        }

        MoveFacing = spawn.Facing;
        To = effectTarget.Position;
        RowShift = rowShift;

        unitsHit.Clear();
        attackerX = 0;
        localPosition = Vector3.zero;
        time = 0;
        // Charges caps how many distinct units this flight can hit.
        chargesLeft = Rule.Charges;
        initY = 0;
        endAchieved = false;
        falling = false;
        initPosition = Vector2.zero;
        if (Model)
        {
            Model.localPosition = initModelPosition;
        }

        if (Attacker && Attacker.ProjectilePoint)
        {
            initPosition = Transform.position;
            // Starts at the attacker's projectile point x but keeps the projectile's own y.
            Position = new Vector2(Attacker.ProjectilePoint.position.x, initPosition.y);
        }

        if (Attacker)
        {
            // Range is measured from half a unit in front of the attacker; for example an attacker
            // at x 3 facing left gives attackerX 2.5.
            attackerX = Attacker.Facing == Facing.Right ? Attacker.Position.x + 0.5f : Attacker.Position.x - 0.5f;
        }

        initY = Position.y;

        From = Transform.position;

        source = new ProjectileEffectSource(From, Side, DamageBonus, CriticalChance, MoveFacing);

        // The area uses the rule's width and its height minus 0.5, and is moved to the current
        // position on each tick.
        unitMatcher = Matchers.CreateAreaMatcher(Source,
            Position,
            Rule.Targeting.Width,
            Rule.Targeting.Height - 0.5f,
            EnemySide,
            Rule.Targeting.Selection, null, null);

        switch (Rule.Type)
        {
        case ProjectileType.Seeking:
            // MoveTime = distance / speed; for example 6 units at speed 3 gives 2 seconds.
            MoveTime = (To - From).magnitude / Rule.Speed;
            if (Model)
            {
                localPosition = Model.localPosition;
            }

            break;
        case ProjectileType.Falling:
            if (Model)
            {
                localPosition = Model.localPosition;
                // Drop distance is the model's height above its shadow.
                MaxHeight = Model.localPosition.y - Shadow.LocalPosition.y;
            }

            MoveTime = FallingDist / Rule.Speed;
            break;
        default:
            // normal motion, no need to init
            break;
        }

        if (Chain)
        {
            Chain.UpdateStartPoint();
        }
    }

    protected override float GetZ(int gridX, int gridY)
    {
        return ZSorter.GetZ(gridY, 1.0f, sortOrder);
    }

    protected override void PausableUpdate()
    {
        // After the end is reached with Return set, the projectile moves against MoveFacing along
        // Angle until it passes From.x and is then killed; no hits are tested on the way back.
        if (endAchieved && Rule.Return)
        {
            Position += Vector2Helper.Rotate(MoveFacing == Facing.Left ? Vector2.right : -Vector2.right, Angle) * Rule.Speed * deltaTime;
            if ((MoveFacing == Facing.Right) && (Position.x < From.x))
            {
                Kill();
            }
            else if ((MoveFacing == Facing.Left) && (Position.x > From.x))
            {
                Kill();
            }

            return;
        }

        Facing = MoveFacing;

        // Eases y toward initY - Offset at a rate of 2 × deltaTime per tick.
        if (Mathf.Abs(Offset) > Mathf.Epsilon)
        {
            float yOffset = Mathf.Lerp(Position.y, initY - Offset, deltaTime * 2);
            Position = new Vector2(Position.x, yOffset);
        }

        switch (Rule.Type)
        {
        case ProjectileType.Seeking:
            MoveSeeking();
            break;
        default:
            MoveNormal();
            break;
        }

        // No hit tests while more than 0.25 of row drift remains.
        if (Mathf.Abs(RowShift) > 0.25f)
        {
            return;
        }

        unitMatcher.MoveTo(Position);
        var units = PausableSingleton<Stage>.Instance.Registry.FindUnits(unitMatcher).ToList();

        bool hit = units.Count > 0;
        if (hit)
        {
            HitEnemies(units);
        }

        // Range compares only the x distance.
        if (Mathf.Abs(Position.x - attackerX) > Rule.Range)
        {
            OnEndAchieved();
        }

        if (Rule.Type == ProjectileType.Falling)
        {
            // Falling starts FallingDist before the end of the range, measured from From.x.
            if (Mathf.Abs(Position.x - From.x) > Rule.Range - FallingDist)
            {
                falling = true;
            }
        }
    }

    private void MoveNormal()
    {
        Position += Vector2Helper.Rotate(MoveFacing == Facing.Left ? -Vector2.right : Vector2.right, Angle) * Rule.Speed * deltaTime;

        // Row drift moves at most 2 × Speed × deltaTime per tick and never overshoots; for example
        // RowShift 1, speed 5 and delta 0.05 give steps of 0.5, 0.5, then nothing.
        if (RowShift > 0)
        {
            float rowShift = Rule.Speed * deltaTime * 2;
            if (RowShift < rowShift)
            {
                rowShift = RowShift;
            }

            Position += new Vector2(0, rowShift);
            RowShift -= rowShift;
        }

        if (RowShift < 0)
        {
            float rowShift = Rule.Speed * deltaTime * -2;
            if (RowShift > rowShift)
            {
                rowShift = RowShift;
            }

            Position += new Vector2(0, rowShift);
            RowShift -= rowShift;
        }

        if (falling)
        {
            // Model sinks by MaxHeight × (t / MoveTime)², reaching shadow height at t = MoveTime;
            // nothing clamps elapsed, so it keeps sinking after that.
            float elapsed = time / MoveTime;

            float delta = -MaxHeight * elapsed * elapsed;

            if (Model)
            {
                Model.localPosition = localPosition + (Vector3.up * delta);
            }

            time += deltaTime;
        }
    }

    private void MoveSeeking()
    {
        // Direction is fixed from From to To, so the projectile does not follow a moving target.
        Position += (To - From).normalized * Rule.Speed * deltaTime;
    }

    private void HitEnemies(List<Unit> enemies)
    {
        // Sorted nearest-first along the travel direction, so the limited charges go to the
        // leading units.
        enemies.Sort(SortUnitFacing);
        enemies.RemoveAll(u => unitsHit.Contains(u));
        if (enemies.Count > chargesLeft)
        {
            enemies.RemoveRange(chargesLeft, enemies.Count - chargesLeft);
        }

        // Units hit earlier are removed before charges are counted, so they do not use up a
        // charge.
        chargesLeft -= enemies.Count;

        // Effects come from the projectile's current position, not its launch point.
        var projectileEffectSource = new ProjectileEffectSource(Position, Side, DamageBonus, CriticalChance, MoveFacing);
        foreach (Unit enemy in enemies)
        {
            if (unitsHit.Contains(enemy))
            {
                continue; // never hit the same unit twice
            }

            GameEffects.Instance.ApplyEffects(projectileEffectSource, enemy.Target, Rule.Effects);

            unitsHit.Add(enemy);
        }

        if (chargesLeft > 0)
        {
            return;
        }

        OnEndAchieved();
    }

    private int SortUnitFacing(Unit a, Unit b)
    {
        // Moving left reverses the order, so higher x comes first.
        int sign = MoveFacing == Facing.Right ? 1 : -1;
        return sign * a.Position.x.CompareTo(b.Position.x);
    }

    private void OnEndAchieved()
    {
        endAchieved = true;
        if (Rule.Return)
        {
            return;
        }

        Kill();
    }

    private void Kill()
    {
        // The Destroyed callback runs after the stage has removed the projectile.
        PausableSingleton<Stage>.Instance.DestroyProjectile(this);

        if (Destroyed != null)
        {
            Destroyed();
        }
    }

    private void ImpactBoulder()
    {
        var impactPS = PoolService.Get<AutoPoolParticleSystem>(Constants.Instance.BoulderImpactPrefab, null);
        impactPS.Prefab = Constants.Instance.BoulderImpactPrefab;
        impactPS.transform.position = Transform.position + initModelPosition;
    }

    public void OnDestroy()
    {
    }
}
