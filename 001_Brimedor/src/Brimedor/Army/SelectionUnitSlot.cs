/*
 * Shows one unit model in an army screen slot and forwards clicks on it. Assigning Rule derives
 * the unit rule. Assigning UnitRule returns the current model to the pool and spawns one for the
 * new rule under content, sorted, animated and scaled for its facing.
 */
using System;
using TrollsModel;
using UnityEngine;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

namespace Brimedor.Army
{
    using Rules = TrollsModel.Rules;
    public class SelectionUnitSlot : BehaviourExt, IUpgradeRuleContainer
    {
        public Action<SelectionUnitSlot> ClickEvent;

        [SerializeField] private Transform content;
        [SerializeField, SortingLayer] private int sortingLayerId;
        [SerializeField] private GameObject empty; 

        private UnitSettings unit;

        [NonSerialized] private Rules.UpgradeRule rule;
        [NonSerialized] private Rules.UnitRule unitRule;

        [NonSerialized] private float scale = 1;

        public float Scale { get { return scale; } set { scale = value; } }
        public int SortOrder { get; set; }
        public int Index { get; set; }

        public Rules.UpgradeRule Rule
        {
            get { return rule; }
            set
            {
                rule = value;
                UnitRule = value != null ? UnitService.GetRule(value) : null;
            }
        }

        public Rules.UnitRule UnitRule
        {
            get { return unitRule; }
            set
            {
                // The old model must go back before unitRule changes, since PutUnit hands the
                // current UnitRule to the pool along with it.
                PutUnit();
                unitRule = value;
                UpdateUnit();
            }
        }

        public Facing Facing { get; set; }

        private void UpdateUnit()
        {
            PutUnit();
            if (UnitRule != null)
            {
                unit = PoolService.Get(UnitRule, content);
                unit.UpdateSortOrder(sortingLayerId, SortOrder);
                // A random start offset of up to 0.25 keeps neighbouring idle animations out of
                // step.
                unit.PlayIdleAnimation(Random.value*0.25f);
                // Left facing mirrors the model with a negative x scale.
                content.localScale = new Vector3(Facing == Facing.Left?-Scale:Scale, Scale, 1f);
            }

            // The empty marker shows only on clickable slots that have no model.
            empty.SetActive(ClickEvent != null && unit == null);
        }

        public void PutUnit()
        {
            if (unit != null)
            {
                PoolService.Put(UnitRule, unit);
                unit = null;
            }

        }

        public void OnClick(BaseEventData eventData)
        {
            // Clicks on an empty slot are ignored and left unconsumed.
            if (unit == null)
                return;
            
            if (ClickEvent != null) 
                ClickEvent(this);
            eventData.Use();
        }
    }
}
