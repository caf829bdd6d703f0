/*
 * Drives a village building's visuals from a level and a storage fill fraction. UpdateBuilding
 * activates only the model for the level, after clamping it to the last model. It then steps a
 * single gizmo size up to that level. UpdateResourceStorage hides every resource transform, then
 * shows the objects of the highest storage step whose threshold the fraction reaches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor.Village
{
    public class Building : BehaviourExt
    {
        [SerializeField]
        private Transform[] resources;
        
        [SerializeField]
        private List<GameObject> levels;

        [SerializeField]
        private List<RectTransform> gizmoSizes;
        
        [SerializeField]
        private List<BuildingResourceAmount> storageAmounts;

        public List<GameObject> Levels => levels;

        public List<RectTransform> GizmoSizes
        {
            get => gizmoSizes;
            set => gizmoSizes = value;
        }

        public RectTransform CurrentGizmoSize { get; private set; }

        /// <summary>
        /// A level past the end is clamped. With 3 level objects, level 5 shows index 2.
        /// </summary>
        public void UpdateBuilding(int level)
        {
            if (level > levels.Count - 1)
            {
                level = Levels.Count - 1;
            }
            
            // Null entries in the level list are logged and skipped, and the loop goes on.
            for (int i = 0; i < levels.Count; i++)
            {
                GameObject buildingLevel = levels[i];
                if(buildingLevel == null)
                {
                    Log.ErrorNullRef("Building", "BuildingLevel at index: "+i);
                    continue;
                }
                buildingLevel.SetActive(level == i);
            }

            // Each step hides the current gizmo and shows the next one, stopping at index level.
            // For level 2, gizmos 0 and 1 are hidden in turn and gizmo 2 stays shown. The first
            // step also hides the gizmo left active by the previous call.
            for (int i = 0; i < GizmoSizes.Count; i++)
            {
                if (CurrentGizmoSize != null)
                    CurrentGizmoSize.gameObject.SetActive(false);
                CurrentGizmoSize = GizmoSizes[i];
                if(CurrentGizmoSize != null)
                    CurrentGizmoSize.gameObject.SetActive(true);
                else
                    Log.ErrorNullRef("Building", "GizmoSize at building level "+i);
                
                if(i == level)
                    break;
            }
        }

        public void UpdateResourceStorage(float percentage)
        {
            BuildingResourceAmount newAmount = null;
            
            for (int i = 0; i < resources.Length; i++)
            {
                Transform resource = resources[i];
                resource.gameObject.SetActive(false);
            }

            // The loop breaks at the first threshold above the fraction, so storageAmounts must be
            // in ascending order. With thresholds 0, 0.5 and 1 and a fraction of 0.7, the 0.5 step
            // is used. A fraction below the first threshold shows no step.
            for (int i = 0; i < storageAmounts.Count; i++)
            {
                BuildingResourceAmount amount = storageAmounts[i];
                if(amount.Percentage > percentage)
                    break;
                newAmount = amount;
            }
            
            if(newAmount != null)
                newAmount.SetActive(true);
        }
    }
    
    [System.Serializable]
    public class BuildingResourceAmount
    {
        [SerializeField]
        private List<GameObject> objects;
        
        [SerializeField]
        private float percentage;

        public List<GameObject> Objects => objects;

        public float Percentage => percentage;

        /// <summary>
        /// Null objects are logged with their index and this step's threshold, and the rest are
        /// still toggled.
        /// </summary>
        public void SetActive(bool active)
        {
            for (int i = 0; i < Objects.Count; i++)
            {
                GameObject obj = Objects[i];
                if (obj != null)
                {
                    obj.SetActive(active);
                }
                else
                {
                    Log.ErrorNullRef("GUI", "Missing object "+i+" in array (percentage: "+percentage+")");
                }
            }
        }
    }

}
