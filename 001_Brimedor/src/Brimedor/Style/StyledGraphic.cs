/*
 * Base component for styled UI graphics: keeps a graphic plus optional Shadow and Outline,
 * registers with StyleManager on start so every style change calls the subclass's OnStyleChanged,
 * and unregisters when destroyed.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Brimedor.Style
{
    public abstract class StyledGraphic<T> : BehaviourExt, IStyled
		where T : Graphic
    {
        #region FIELDS

        /// <summary>
        /// References saved under the old field name text still load into this field.
        /// </summary>
        [FormerlySerializedAs("text"), SerializeField]
        private T graphic;

        [SerializeField] private Shadow shadow;


        [SerializeField] private Outline outline;

        #endregion

        #region PROPERTIES

        public T Graphic
        {
            get { return graphic; }
            set { this.graphic = value; }
        }

        public Shadow Shadow
        {
            get { return shadow; }
            set { shadow = value; }
        }

        public Outline Outline
        {
            get { return outline; }
            set { outline = value; }
        }

        #endregion

        public abstract void OnStyleChanged();

        /// <summary>
        /// Start runs once per component. Registration stays until OnDestroy removes it.
        /// </summary>
        [UsedImplicitly]
        public void Start()
        {
            // Removes any earlier listener before adding, so a second call does not register
            // twice, then applies the style at once.
            StyleManager.AddOnStyleChangedEvent(this);
        }

        [UsedImplicitly]
        public void OnDestroy()
        {
            StyleManager.StyleChanged.RemoveListener(OnStyleChanged);
        }
    }
}
