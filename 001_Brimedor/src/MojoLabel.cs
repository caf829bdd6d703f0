/*
 * Keeps a counter label in step with the stage's apparent mojo. Start jumps the counter to the
 * current value and subscribes to ApparentChanged. Each change either jumps to the new value or
 * sets it as the animated target, and it also refreshes visibility. The counter is shown only when
 * a generated level exists, does not disable mojo, and the local flag set by SetActive is true.
 */
using Brimedor;
using Brimedor.UI;
using UnityEngine;
/// <summary>
/// Simple class to update and maintain the Mojo stat number.
/// </summary>

public class MojoLabel : SingletonMonoBehaviour<MojoLabel>
{    
	[SerializeField]
	private LabelCounter labelCounter;

	[SerializeField]
	private TutorialElement tutorialElement;

    [SerializeField]
    private Transform effectPoint;

	private bool isActive = true;

	public TutorialElement TutorialElement { get { return tutorialElement; } set { tutorialElement = value; } }

	public Transform EffectPoint { get { return effectPoint; } set { effectPoint = value; } }

	public void Start()
	{
		if (Stage.HasInstance())
		{
			// Without a stage at start, the label never subscribes and does not follow later mojo
			// changes.
			labelCounter.JumpToValue(Stage.Instance.Mojo.Apparent);
			Stage.Instance.Mojo.ApparentChanged += MojoChangedEvent;
		}
	}

    public void OnEnable()
    {
        this.labelCounter.SetActive(this.IsActive);
    }

	/// <summary>
	/// All four conditions must hold, so SetActive(true) cannot show the counter in a level with
	/// mojo disabled.
	/// </summary>
	private bool IsActive { get { return Stage.HasInstance() && Stage.Instance.GeneratedLevel != null && !Stage.Instance.GeneratedLevel.MojoDisabled && isActive; } }

    public Vector3 TutorialEffectPosition { get { return EffectPoint.position; } }

    private void MojoChangedEvent(int apparentMojo, bool immediate)
    {
        this.labelCounter.SetActive(this.IsActive);
	    if (immediate)
		{
			ChangeMojoImmediately(apparentMojo);
		}
		else
		{
			ChangeMojo(apparentMojo);
		}
    }
    
    private void ChangeMojoImmediately(int apparentMojo)
    {
		this.labelCounter.JumpToValue(apparentMojo);
    }

    private void ChangeMojo(int apparentMojo)
    {
		// Negative values are shown as zero in the animated target. For example, -5 becomes 0.
		labelCounter.TargetValue = Mathf.Clamp(apparentMojo, 0, int.MaxValue);
    }

	public void SetActive(bool active)
	{
		isActive = active;
		this.labelCounter.SetActive(this.IsActive);
	}

	public bool IsCounterAtTargetValue { get { return this.labelCounter.IsAtTargetValue; } }
}
