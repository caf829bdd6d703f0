using System;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace Brimedor.Style
{
    public static class StyleManager
    {
        #region PUBLIC EVENT

        /// <summary>
        /// Only a name constant; the shown code never uses it to look up or raise the event.
        /// </summary>
        public const string OnStyleChanged = "OnStyleChanged";

        /// <summary>
        /// This event is invoked every time a style is changed.
        /// </summary>
        /// <remarks>
        /// Use <see cref="AddOnStyleChangedEvent"/> to add this event.
        /// </remarks>
        [Tooltip("This event is invoked every time a style is changed.")]
        public static UnityEvent StyleChanged = new UnityEvent();
        
        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Called to applies styles to <see cref="IStyled"/> components. Should be called after entry of UI style.
        /// </summary>
        public static void InvokeOnStyleChanged()
        {
            if (StyleChanged != null)
            {
                // Every registered IStyled restyles itself, in the order the listeners were added.
                StyleChanged.Invoke();
            }
        }

        /// <summary>
        /// Adds the OnStyleChanged method of the <see cref="IStyled"/> to <see cref="StyleChanged"/> and invokes it.
        /// </summary>
        /// <param name="styled">The styled component to add the method to.</param>
        public static void AddOnStyleChangedEvent(IStyled styled)
        {
            // Removing first keeps this idempotent. Calling it twice for the same component leaves
            // exactly one listener, so each change restyles it once.
            StyleChanged.RemoveListener(styled.OnStyleChanged);
            StyleChanged.AddListener(styled.OnStyleChanged);
            // Applies the current style at once, so a component registered after the last change
            // is not left unstyled.
            styled.OnStyleChanged();
        }
        #endregion
    }
}
