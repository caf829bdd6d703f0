/*
 * Fades and animates a dialog window: an Animator drives the Open bool, and Update watches the
 * serialized alpha value, pushing it to every registered CanvasGroup and IAlpha renderer whenever
 * it changes. Open and Close play a sound and flip the bool. If given a callback, they run a
 * coroutine that fires it once the target animator state has been entered and played for its
 * length. The panel also forwards state machine, layer and tutorial requests to its optional back
 * and close buttons.
 */
using System.Collections.Generic;
using System.Collections;
using JetBrains.Annotations;
using Brimedor.StateMachine;
using Brimedor.Tutorial;
using Brimedor.Village;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Brimedor
{
    /// <summary>
    /// The panel also runs in edit mode, so ResetAlpha returns early outside play mode and editing
    /// does not blank the panel.
    /// </summary>
    [ExecuteInEditMode]
    public class DialogPanel : BehaviourExt
    {
        private const string k_OpenTransitionName = "Open";
        private const string k_ClosedStateName = "Close";

        [SerializeField] private Animator animator;

        /// <summary>
        /// Last alpha pushed to the renderers; Update compares against it so alpha is only
        /// reapplied when it changes.
        /// </summary>
        private float oldAlpha;
        [SerializeField] private float alpha;
        [SerializeField] private BackButton backButton;
        [SerializeField] private CloseButton closeButton;
        [SerializeField] private Camera uiCamera;

        private int m_OpenParameterId;

        public BackButton BackButton { get { return backButton; } set { backButton = value; } }
        public CloseButton CloseButton { get { return closeButton; } set { closeButton = value; } }

        /// <summary>
        /// The hash is computed once and cached, with zero marking the not-yet-computed case.
        /// </summary>
        public int OpenParameterId
        {
            get
            {
                if (m_OpenParameterId == 0)
                {
                    m_OpenParameterId = Animator.StringToHash(k_OpenTransitionName);
                }
                return m_OpenParameterId;
            }            
        }

        public override void Awake()
        {
            base.Awake();
            ResetAlpha();
        }

        [UsedImplicitly]
        public void OnEnable()
        {
            ResetAlpha();
        }

        /// <summary>
        /// Both alpha and oldAlpha go to zero, so the panel starts invisible each time it is
        /// enabled, until alpha changes.
        /// </summary>
        private void ResetAlpha()
        {
            if (!Application.isPlaying)
                return;

            oldAlpha = 0f;
            alpha = 0f;

            RenderUtils.SetAlpha(canvasGroups, alpha);
            RenderUtils.SetAlpha(renders, alpha);
        }

        [UsedImplicitly]
        public void Update()
        {
            if (System.Math.Abs(alpha - oldAlpha) > Mathf.Epsilon)
            {
                oldAlpha = alpha;

                RenderUtils.SetAlpha(canvasGroups, alpha);
                RenderUtils.SetAlpha(renders, alpha);
            }
        }
        
        private readonly List<IAlpha> renders = new List<IAlpha>();

        [SerializeField]
        private List<CanvasGroup> canvasGroups = new List<CanvasGroup>();

        /// <summary>
        /// Null and already present renderers are ignored, so each renderer is set once per alpha
        /// change.
        /// </summary>
        public void AddRenderer(IAlpha rend)
        {
            if (rend != null && !renders.Contains(rend))
            {
                renders.Add(rend);
            }
        }
        
        public bool RemoveRenderer(IAlpha rend)
        {
            return renders.Remove(rend);
        }
        
        public void Open(UnityAction finished = null)
        {
            Sound.Instance.PlayOpenWindow();
            animator.SetBool(OpenParameterId, true);
            if (finished != null)
            {
                StartCoroutine(WaitUntilDone(false, finished));
            }
        }

        public void Close(UnityAction finished = null)
        {
            Sound.Instance.PlayCloseWindow();
            animator.SetBool(OpenParameterId, false);
            if (finished != null)
            {
                StartCoroutine(WaitUntilDone(true, finished));
            }
        }

        /// <summary>
        /// Polls layer 0 at each frame end until its state name matches, then waits that state's
        /// length before calling back. Opening waits for the state named Open, closing for the
        /// state named Close.
        /// </summary>
        private IEnumerator WaitUntilDone(bool close, UnityAction finished)
        {
            bool stateReached = false;
            string state = close ? k_ClosedStateName : k_OpenTransitionName;
            while (!stateReached)
            {
                AnimatorStateInfo currentStateInfo = animator.GetCurrentAnimatorStateInfo(0);
                stateReached = currentStateInfo.IsName(state);
                yield return new WaitForEndOfFrame();
            }

            // info.length is the length of the state just reached, so the callback fires about one
            // full play of it later.
            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
            yield return new WaitForSeconds(info.length);

            finished();
        }

        /// <summary>
        /// The back button gets the state itself, the close button only its FSM; either button may
        /// be missing.
        /// </summary>
        public void UpdateFSMState(FSMState state)
        {
            if (BackButton != null)
            {
                BackButton.FSMState = state;
            }

            if (CloseButton != null)
            {
                CloseButton.FSM = state.FSM;
            }
        }

        public void ShowTutorialAtCloseButton(bool force, bool arrow, bool focus, bool tap, string textKey)
        {
            if (CloseButton.TutorialElement == null)
            {
                Log.ErrorNullRef("DialogPanel", "CloseButton.TutorialElement", this);
                return;
            }
            TutorialController.ShowTutorial(CloseButton.TutorialElement, uiCamera, force, arrow, focus, tap, textKey);
        }

        public void ShowTutorialAtBackButton(bool force, bool arrow, bool focus, bool tap, string textKey)
        {
            if (BackButton.TutorialElement == null)
            {
                Log.ErrorNullRef("DialogPanel", "BackButton.TutorialElement", this);
                return;
            }
            TutorialController.ShowTutorial(BackButton.TutorialElement, uiCamera, force, arrow, focus, tap, textKey);
        }

        public void ClearRenderers()
        {
            renders.Clear();
        }

        /// <summary>
        /// Unlike AddRenderer, this appends the whole list as given, without null or duplicate
        /// filtering.
        /// </summary>
        public void AddRenderers(List<IAlpha> renderers)
        {
            renders.AddRange(renderers);
        }

        public void UpdateLayer(int layer)
        {
            if (CloseButton != null)
            {
                CloseButton.UpdateLayer(layer);
            }

            if (BackButton != null)
            {
                BackButton.UpdateLayer(layer);
            }
        }
    }
}
