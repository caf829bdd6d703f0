/*
 * Drives a legacy Animation component by hand. Each AnimationState is wrapped in an Action and its
 * Unity speed is set to zero; every pausable update then advances its time by the Action's Speed
 * times deltaTime. Play makes one Action current and Step pushes another briefly. UpdateWeights
 * fades those two toward full weight and all others toward zero, then gives the leftover weight to
 * Idle and ReadyIdle. Awake must build the actions before FindAction, Play or Step can match
 * anything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class PausableAnimation : PausableBehaviour
{
    [Serializable]
    public class NamedClip
    {
        public string Name;
        public AnimationClip Clip;
    }

    /// <summary>
    /// Per-state playback data: the wrapped AnimationState, a speed driven by this class rather
    /// than by Unity, an optional Ability, and Forever, which keeps the state current past its end.
    /// </summary>
    public class Action
    {
        public AnimationState State;
        public float StateLength;
        private float speed;
        public Ability Ability;
        public bool Forever;

        private float stateWeight;
        private float stateLength;

        /// <summary>
        /// Copies the weight onto the AnimationState, so the stored value and Unity's blend weight
        /// stay equal while State is set.
        /// </summary>
        public float StateWeight
        {
            get { return stateWeight; }
            set
            {
                stateWeight = value;
                if (State != null)
                {
                    State.weight = value;
                }
            }
        }

        /// <summary>
        /// A NaN or infinite speed is logged against the Ability and replaced by 0, so
        /// AdvanceAnimations never adds a non-finite amount to the state's time.
        /// </summary>
        public float Speed
        {
            get { return speed; }
            set
            {
                speed = value;
                if (float.IsNaN(speed))
                {
                    Log.Error("Anim", ErrorCode.AnimationSpeedNan, "Animation speed is NaN, setting to 0.", Ability);
                    speed = 0;
                }
                if (float.IsInfinity(speed))
                {
                    Log.Error("Anim", ErrorCode.AnimationSpeedNan, "Animation speed is Infinity, setting to 0.", Ability);
                    speed = 0;
                }
            }
        }
    }

    [SerializeField]
    private Animation animationComponent;
    public AnimationClip CelebrateClip;
    public AnimationClip DeathClip;
    public AnimationClip Idle;
    public AnimationClip ReadyIdle;
    public AnimationClip SpawnClip;
    public bool FreezeIdle;
    public int FreezeIdleFrame;
    public bool DisableIdleRandom;
    public float FadeLength;

    [TwoColumnList("Name", "Clip")]
    [SerializeField]
    private List<NamedClip> namedClips;

    /// <summary>
    /// One Action per AnimationState of the component, built in Awake; the list is null before
    /// that.
    /// </summary>
    private List<Action> actions;

    // Preview
    private readonly List<AnimationClip> previewAnimations = new List<AnimationClip>();

    // Current animation
    private Action current;

    // Step
    private Action step;

    /// <summary>
    /// Blend factor from 0 to 1 that splits the leftover weight between Idle and ReadyIdle. It
    /// starts at 0, which gives all of it to Idle.
    /// </summary>
    private float readyFade;


    public Animation Animation
    {
        get { return animationComponent; }
        set { animationComponent = value; }
    }

    /// <summary>
    /// Looks the name up in namedClips and returns null when the lookup finds no entry.
    /// </summary>
    public AnimationClip GetClip(string clipName)
    {
        NamedClip namedClip = NamedClips.FindFirstOrDefault(x => x.Name == clipName);
        return namedClip != null ? namedClip.Clip : null;
    }

    public bool Preview { get; set; }
    public bool ActiveAbilityOnCooldown { get; set; }
    public bool Stunned { get; set; }

    /// <summary>
    /// ReadyIdle is favoured only when the active ability is not on cooldown, the unit is not
    /// stunned and no preview is running.
    /// </summary>
    private bool Ready { get { return !ActiveAbilityOnCooldown && !Stunned && !Preview; } }
    /// <summary>
    /// Falls back to 0.1 seconds when FadeLength is zero or negative, which keeps the divisions in
    /// UpdateWeights finite.
    /// </summary>
    private float fadeLength { get { return FadeLength > 0.0f ? FadeLength : 0.1f; } }

    /// <summary>
    /// Wraps the state's normalized time into the range 0 to 1, e.g. 2.3 becomes 0.3. Returns -1
    /// when nothing is current.
    /// </summary>
    public float CurrentNormalizedTime { get { return current != null ? Mathf.Repeat(current.State.normalizedTime, 1.0f) : -1.0f; } }
    public float StepNormalizedTime { get { return step != null ? Mathf.Repeat(step.State.normalizedTime, 1.0f) : -1.0f; } }
    public List<NamedClip> NamedClips { get { return namedClips; } }

    public override void Awake()
    {
        base.Awake();

        InitializeActions();

        current = null;
    }

    private void InitializeActions()
    {
        // Create actions from all animation states
        actions = new List<Action>();
        // Enumerating the Animation component yields each of its AnimationStates.
        foreach (AnimationState animState in Animation)
        {
            Action newAction = new Action();

            newAction.State = animState;
            newAction.StateLength = animState.length;
            newAction.StateWeight = animState.weight;

            // Animations are played manually
            newAction.State.speed = 0.0f;
            // States not set to Once are clamped on their last frame, so time past the length
            // holds the final pose. AdvanceAnimations relies on this to detect the end of a clip.
            if (newAction.State.wrapMode != WrapMode.Once) newAction.State.wrapMode = WrapMode.ClampForever;

            actions.Add(newAction);

            // Play idle status by default and always play it with a random time
            if (newAction.State.clip == Idle || newAction.State.clip == ReadyIdle || NamedClips.Any(entry => entry.Clip == newAction.State.clip))
            {
                // Idle, ReadyIdle and every named clip start running at speed 1; other states keep
                // Speed 0 until Play sets it. With FreezeIdle the pose is fixed at a frame counted
                // at 30 per second, e.g. frame 15 is 0.5 s, and speed is 0.
                if (FreezeIdle)
                {
                    newAction.State.time = FreezeIdleFrame / 30f;
                    newAction.Speed = 0.0f;
                }
                else
                {
                    newAction.State.normalizedTime = DisableIdleRandom ? 0 : UnityEngine.Random.value;
                    newAction.Speed = 1.0f;
                }
            }

            // Only Idle starts fully weighted and enabled; every other state begins at whatever
            // weight Unity reports.
            if (newAction.State.clip == Idle)
            {
                newAction.StateWeight = 1.0f;
                newAction.State.enabled = true;
            }
        }
    }

    /// <summary>
    /// Weights are set before time advances, so the states enabled this frame follow the new
    /// weights.
    /// </summary>
    protected override void PausableUpdate()
    {
        UpdateWeights();

        AdvanceAnimations();
    }

    private void UpdateWeights()
    {
        // Calculate weight for all animations
        float totalWeight = 0.0f;
        for (int i = 0; i < actions.Count; i++)
        {
            Action action = actions[i];

            // Idle and ReadyIdle are skipped here; they receive only the leftover weight below.
            if (action.State.clip == Idle || action.State.clip == ReadyIdle)
            {
                continue;
            }

            // The current and stepped actions fade in and all others fade out, by
            // deltaTime/fadeLength per frame. With a fadeLength of 0.1 and 0.02 s frames each
            // change is 0.2, so a full fade takes five frames.
            float dir = (action == current || action == step) ? 1.0f : -1.0f;

            // Step is cleared after one fade-in increment, so a stepped action keeps rising only
            // while Step is called every frame. Once calls stop, it fades out.
            if (action == step) step = null;

            action.StateWeight = Mathf.Clamp01(action.StateWeight + dir * deltaTime / fadeLength);

            totalWeight += action.StateWeight;
        }

        // Give rest to idle
        float remainingWeight = Mathf.Clamp01(1.0f - totalWeight);

        // The clamped leftover goes to the idles. For example, current at 0.6 plus another action
        // fading at 0.3 leave 0.1; totals of 1 or more leave 0.
        var baseIdleAction = FindAction(Idle);

        // ReadyIdle always has priority to Idle when available
        if (ReadyIdle && baseIdleAction != null)
        {
            // Modify ready fade value to start playing the ready Idle animation
            if (Mathf.Approximately(baseIdleAction.StateWeight, 0.0f) && Ready)
                readyFade = 1.0f;
            else
                readyFade = Mathf.Clamp01(readyFade + (Ready ? 1.0f : -1.0f) * deltaTime / fadeLength);
        }

        // Calculate weights
        float idleWeight = remainingWeight * (1 - readyFade);
        // When Idle has no weight and the unit is Ready, readyFade jumps straight to 1, so
        // ReadyIdle takes over without a fade. Otherwise it moves toward 1 while Ready and toward
        // 0 while not, at the same fade rate. The two idle weights always add up to the leftover:
        // 0.4 with readyFade 0.25 gives Idle 0.3 and ReadyIdle 0.1.
        float readyWeight = remainingWeight * readyFade;

        if (Idle && baseIdleAction != null)
        {
            baseIdleAction.StateWeight = idleWeight;
        }

        if (ReadyIdle)
        {
            var readyIdleAction = FindAction(ReadyIdle);
            if (readyIdleAction != null)
            {
                readyIdleAction.StateWeight = readyWeight;
            }
        }
    }

    private void AdvanceAnimations()
    {
        // Advance all animations
        for (int i = 0; i < actions.Count; i++)
        {
            Action action = actions[i];
            // Zero-weight states are disabled and their time is not advanced. A faded-out clip
            // therefore resumes from where it stopped unless Play resets it.
            if (action.StateWeight > 0.0f)
            {
                action.State.enabled = true;

                // Advance animation
                float playTime = action.Speed * deltaTime;
                action.State.time += playTime;

                // If an animation reach the end we set it to the current animationsl (if not looping) or stop any attack
                if (action.State.wrapMode != WrapMode.Once && !action.Forever && action.State.time > action.StateLength && current != null && current == action &&
                    (current.Ability == null || current.Ability.Continuous || current.Ability.FinishedCast))
                {
                    // The current action is released only if it is a clamped state without Forever
                    // that has passed its length, and its Ability is null, Continuous or
                    // FinishedCast. Once states and Forever actions stay current until Play or
                    // Stop replaces them. Releasing the action lets UpdateWeights fade it out.
                    current = null;
                }
            }
            else
            {
                action.State.enabled = false;
            }
        }
    }

    /// <summary>
    /// Linear search that returns the first Action whose clip matches. Returns null when none
    /// matches, or when Awake has not built the list yet; that second case is also logged.
    /// </summary>
    public Action FindAction(AnimationClip clip)
    {
        if (actions == null)
        {
            Log.ErrorNullRef("Anim", nameof(actions), this);
            return null;
        }

        for (int i = 0; i < actions.Count; i++)
        {
            Action action = actions[i];
            if (action.State.clip == clip) return action;
        }
        return null;
    }

    /// <summary>
    /// A name missing from namedClips resolves to a null clip, which is passed on unchanged.
    /// </summary>
    public Action Play(string clip, float speed = 1.0f,bool forever = false, float normalizedTime = 0.0f)
    {
        AnimationClip animClip = GetClip(clip);
        return Play(animClip, speed, forever, normalizedTime);
    }

    public Action Play(AnimationClip clip, float speed = 1.0f, bool forever = false, float normalizedTime = 0.0f)
    {
        // current is replaced even when no Action matches, so playing an unknown clip leaves
        // nothing current and the previous clip fades out.
        current = FindAction(clip);
        if (current != null)
        {
            // Restarts from normalizedTime and replaces Speed and Forever, even when the clip was
            // already current.
            current.State.normalizedTime = normalizedTime;
            current.Speed = speed;
            current.Forever = forever;
        }

        return current;
    }

    /// <summary>
    /// Only releases current; its weight then fades out over fadeLength instead of cutting off at
    /// once.
    /// </summary>
    public void Stop()
    {
        current = null;
    }

    public bool IsPlaying(AnimationClip clip)
    {
        return current != null && current.State.clip == clip;
    }

    public bool IsPlaying()
    {
        return (current != null);
    }

    /// <summary>
    /// A clip that is already current is not stepped. In that case step keeps its previous value,
    /// which is what gets returned.
    /// </summary>
    public Action Step(AnimationClip clip, float speed)
    {
        Action action = FindAction(clip);
        if (action != current)
        {
            step = action;
        }

        return step;
    }

    public Action Step(AnimationClip clip)
    {
        return Step(clip, 1.0f);
    }

    /// <summary>
    /// Idle, ReadyIdle and DeathClip keep their old clips when the rule leaves the name empty, but
    /// SpawnClip is cleared. A non-empty name with no matching named clip sets the field to null.
    /// </summary>
    public void UpdateAnimations(TrollsModel.Rules.UnitAnimationRule animations)
    {
        //update nonresettable clips
        string sIdleClip = animations.Idle;
        if (!string.IsNullOrEmpty(sIdleClip))
        {
            Idle = GetClip(sIdleClip);
        }

        string readyIdleClip = animations.ReadyIdle;
        if (!string.IsNullOrEmpty(readyIdleClip))
        {
            ReadyIdle = GetClip(readyIdleClip);
        }

        string sDeathClip = animations.Death;
        if (!string.IsNullOrEmpty(sDeathClip))
        {
            DeathClip = GetClip(sDeathClip);
        }

        string sSpawnClip = animations.Spawn;
        if (!string.IsNullOrEmpty(sSpawnClip))
        {
            SpawnClip = GetClip(sSpawnClip);
        }
        else
        {
            SpawnClip = null;
        }

        // preview animation clips
        previewAnimations.Clear();
        // The preview list is rebuilt from scratch. Names that resolve to no clip are logged as a
        // warning and skipped, so list positions can differ from the rule's list.
        if (animations.PreviewAnimations != null)
        {
            for (int i = 0; i < animations.PreviewAnimations.Count; i++)
            {
                string previewAnimation = animations.PreviewAnimations[i];
                AnimationClip clip = GetClip(previewAnimation);
                if (clip != null)
                {
                    previewAnimations.Add(clip);
                }
                else
                {
                    Log.WarnNullRef("Unit", "PreviewAnimation[" + i + "]", this);
                }
            }
        }
    }

    public Action PlayPreviewAnimation(int index = 0, float speed = 1.0f, bool forever = false, float normalizedTime = 0.0f)
    {
        if (previewAnimations.Count > 0)
        {
            // Wraps any index into range, e.g. with three preview clips 4 becomes 1 and -1 becomes
            // 2.
            index = Mathf.FloorToInt(Mathf.Repeat(index, previewAnimations.Count));
            AnimationClip clip = previewAnimations[index];
            if (clip != null)
            {
                return Play(clip, speed, forever, normalizedTime);
            }
        }
        // With no preview clips nothing is played, and the current action, possibly null, is
        // returned.
        return current;
    }
}
