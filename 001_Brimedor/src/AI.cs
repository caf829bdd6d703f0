using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// Drives a unit: creates its abilities from its level rule, ticks their cooldowns and, during a
/// fight, casts abilities that are ready and valid. Auto abilities act whenever they can; of the
/// others the first in rule order that can be cast is cast, while the unit is free. Slave
/// abilities are cast only by scripts and other abilities.
/// </summary>
public class AI : PausableCoroutineBehaviour
{
    private readonly List<Ability> allAbilities = new List<Ability>();
    protected List<Ability> abilities = new List<Ability>();
    private string activeAIName;
    private bool started;
    private UnitSettings settings;

    public Unit Unit { get; set; }

    /// <summary>
    /// A boss AI's inspector fields (its spear, its hat) stand on a disabled AI of the same class in
    /// the unit's prefab; they are taken from there when the unit gets its settings.
    /// </summary>
    public UnitSettings Settings
    {
        get { return settings; }
        set
        {
            settings = value;
            Component inspector = value != null ? value.GetComponent(GetType()) : null;
            if (inspector == null)
            {
                return;
            }

            foreach (FieldInfo inspectorField in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.DeclaringType.IsSubclassOf(typeof(AI))))
            {
                inspectorField.SetValue(this, inspectorField.GetValue(inspector));
            }
        }
    }

    public bool AbilityDisabled { get; set; }

    /// <summary>
    /// The entry of the level rule's AI table in force: only the abilities it lists (and slave
    /// abilities) stay added. The first entry is in force from the start.
    /// </summary>
    public string ActiveAIName
    {
        get { return activeAIName; }
        set
        {
            activeAIName = value;
            AIRule aiRule = Unit.Rule.AI != null ? Unit.Rule.AI.TryGetValue(value) : null;
            if (aiRule == null || aiRule.Abilities == null)
            {
                return;
            }

            foreach (Ability ability in allAbilities.Where(entry => entry.Priority != AbilityPriority.Slave))
            {
                if (aiRule.Abilities.Contains(ability.Rule.Name))
                {
                    AddAbility(ability);
                }
                else
                {
                    RemoveAbility(ability);
                }
            }
        }
    }

    /// <summary>
    /// Adds the AI class the unit rule names, or TAi when it names none.
    /// </summary>
    public static AI AddTo<TAi>(GameObject gameObject, UnitRule rule) where TAi : AI
    {
        Type type = string.IsNullOrEmpty(rule.AI) ? null : Type.GetType(rule.AI);
        if (type == null || !typeof(AI).IsAssignableFrom(type))
        {
            return gameObject.AddComponent<TAi>();
        }

        return (AI)gameObject.AddComponent(type);
    }

    /// <summary>
    /// Creates an ability component for each ability rule, its class chosen by the rule's Logic
    /// and its visual by the prefab's Visual with the same tag; abilities already made take the
    /// new rule.
    /// </summary>
    public void CreateAbilitiesFromRules(UnitLevelRule rule)
    {
        foreach (AbilityRule abilityRule in rule.Abilities.Values)
        {
            Ability ability = GetAbility(abilityRule.Name);
            if (ability != null)
            {
                ability.Rule = abilityRule;
                continue;
            }

            Type type = AbilityLogicRegistry.Get(abilityRule.Logic);
            if (type == null)
            {
                Log.Error("AI", ErrorCode.InvalidArgument, "Unknown ability logic '" + abilityRule.Logic + "' of " + abilityRule.Name, this);
                continue;
            }

            ability = (Ability)GameObject.AddComponent(type);
            ability.Unit = Unit;
            ability.Rule = abilityRule;
            ability.Visual = Settings.GetComponentsInChildren<Visual>().FirstOrDefault(visual => visual.AbilityTag == abilityRule.Name);
            ability.Clear();
            allAbilities.Add(ability);
            AddAbility(ability);
        }

        if (activeAIName == null && rule.AI != null && rule.AI.Count > 0)
        {
            ActiveAIName = rule.AI.Keys.First();
        }
    }

    protected virtual void Start()
    {
        started = true;
    }

    public virtual void PausableUpdate()
    {
        if (started && Stage.Instance.Fight)
        {
            Advance();
        }
    }

    protected virtual void Advance()
    {
        for (int i = 0; i < abilities.Count; i++)
        {
            abilities[i].PausableUpdate();
        }

        if (AbilityDisabled || Unit.Stunned || !Unit.CanAttack)
        {
            return;
        }

        foreach (Ability ability in abilities.ToList())
        {
            if (ability.Disabled || ability.Priority == AbilityPriority.Slave || !ability.IsReady)
            {
                continue;
            }

            bool auto = ability.Priority == AbilityPriority.Auto;
            if ((auto || !Unit.Locked) && ability.IsValid())
            {
                Cast(ability);
            }
        }
    }

    public Ability GetAbility(string ruleName)
    {
        return allAbilities.Find(ability => ability.Rule != null && ability.Rule.Name == ruleName);
    }

    public void AddAbility(Ability ability)
    {
        if (!abilities.Contains(ability))
        {
            abilities.Add(ability);
        }

        ability.Disabled = false;
    }

    public void RemoveAbility(Ability ability)
    {
        abilities.Remove(ability);
        ability.Disabled = true;
    }

    public void RemoveNonSlaveAbilities()
    {
        foreach (Ability ability in abilities.Where(entry => entry.Priority != AbilityPriority.Slave).ToList())
        {
            RemoveAbility(ability);
        }
    }

    public void Cast(Ability ability, AbilityArgs args = null)
    {
        ability.Cast(args ?? new AbilityArgs());
    }

    /// <summary>
    /// Stops whatever ability is being cast.
    /// </summary>
    public void InterruptAbility()
    {
        foreach (Ability ability in allAbilities)
        {
            ability.Interrupt();
        }
    }

    public virtual void OnDie(DeathArgs args)
    {
        foreach (Ability ability in allAbilities)
        {
            ability.OnDie(args);
        }

        allAbilities.Clear();
        abilities.Clear();
        PoolService.Destroy(this);
    }
}
