using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Campaign
{
    /// <summary>
    /// A level on the campaign map: shows its number and whether it is completed or still locked.
    /// A click on an available level selects it at the server and opens the army screen for it.
    /// </summary>
    public class LevelButton : BehaviourExt
    {
        [SerializeField]
        private ButtonContent button;

        [SerializeField]
        private IntLabel number;

        [SerializeField]
        private GameObject completed;

        [SerializeField]
        private GameObject locked;

        private Levels.Level level;

        public Levels.Level Level
        {
            get { return level; }
            set
            {
                level = value;
                button.SetListener(OnClick);
                button.Interactable = level.Available;
                if (completed != null)
                {
                    completed.SetActive(level.Completed);
                }

                if (locked != null)
                {
                    locked.SetActive(!level.Available);
                }
            }
        }

        public Coroutine ShowTutorial(Camera pointCamera, TutorialActionRule action, string textKey)
        {
            return button.ShowTutorial(pointCamera, action, textKey);
        }

        /// <summary>
        /// Places the button on the map; index is its place in the chapter, from 0.
        /// </summary>
        public void UpdateLayout(Vector3 position, int index)
        {
            Transform.position = position;
            if (number != null)
            {
                number.Value = index + 1;
                number.UpdateLayout();
            }
        }

        private void OnClick()
        {
            if (!level.Available)
            {
                return;
            }

            var rule = level.LevelRule;
            LoginServer.Execute("Stage/Select", new SelectStageRequest { Name = rule.Name, PowerLevel = rule.PowerLevel, Tutorial = rule.Tutorial },
                response => SceneService.LoadArmySelection(this, rule));
        }
    }
}
