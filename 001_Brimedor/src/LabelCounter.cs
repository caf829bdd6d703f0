/*
 * Animates an integer label from CurrentValue toward a target value. Setting TargetValue works out
 * a minimum speed so the count ends within about MaxDuration. Update then moves the value by the
 * larger of countSpeed and that speed per second, or snaps to the target when Jump is pending or
 * Count is off. On each frame the value changes, the label is rewritten and scaleObj (and
 * scaleIcon if it is active) get a random scale pulse, and they return to the base scale on
 * arrival. With isFadeInOut, the counter marks itself hidden after it reaches the target and
 * fadeOutTime has passed.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

public class LabelCounter : MonoBehaviour
{
	private const float FadeTime = 0.2f;

	[SerializeField] private GameObject scaleObj;
	[SerializeField] private GameObject scaleIcon;
	[SerializeField] private IntLabel   label;
	[SerializeField] private bool       isFadeInOut;

	public float             ScalePercent = .5f;
	public bool              Count        = true;
	public float             MaxDuration  = 1.0f;
	[SerializeField] private float highNumberScale = 1.0f;
	[SerializeField] private GameObject[] fadeObjects;
	[SerializeField] private float        countSpeed = 100f;

	public float CountSpeed
	{
		get { return countSpeed; }
		set { countSpeed = value; }
	}

	private float targetValue;

	private bool Done
	{
		get { return Math.Abs(CurrentValue - targetValue) < Mathf.Epsilon; }
	}

	public bool Jump { private get; set; }

	private float      minSpeed;
	public  float      CurrentValue { get; set; }
	public  int        TargetValue
	{
		get { return Mathf.FloorToInt(targetValue); }
		set
		{
			// Setting the same value again is ignored, so it neither restarts counting nor extends
			// the fade deadline.
			if (Math.Abs(value - targetValue) < Mathf.Epsilon)
				return;

			targetValue = value;
			// Example: going from 0 to 500 with MaxDuration 1 gives minSpeed 500 per second, so
			// even with countSpeed 100 the count takes about one second.
			minSpeed    = Mathf.Abs(targetValue - CurrentValue)/MaxDuration;
			startedCounting = true;
			if (isFadeInOut)
				IncreaseFadeOutTime();
		}
	}
	public  bool       IsAtTargetValue { get { return Math.Abs(targetValue-CurrentValue) < Mathf.Epsilon; } }


	private bool startedCounting = false;

	private bool  isShowing   = true;
	private float fadeOutTime = -1f;


	public LabelCounter()
	{
		// Jump starts true, so the first target that differs from CurrentValue snaps at once
		// instead of counting up.
		Jump = true;
	}

	[UsedImplicitly]
	public void Awake()
	{
		SetValue(0);
		if (isFadeInOut)
			Hide();
		else
			Show();
	}

	private void IncreaseFadeOutTime()
	{
		// Keeps the counter shown for FadeTime plus two seconds after the latest change, and never
		// moves an already later deadline earlier.
		float newFadeOutTime = Time.time + FadeTime + 2f;

		if (newFadeOutTime > fadeOutTime)
			fadeOutTime = newFadeOutTime;
	}

	public void Show()
	{
		if (isShowing)
			return;

		isShowing = true;
		if (isFadeInOut)
			IncreaseFadeOutTime();
	}

	private void Hide()
	{
		if (!isShowing)
			return;

		isShowing = false;
	}

	public void JumpToValue(int value)
	{
		TargetValue = value;
		Jump = true;
	}

	[UsedImplicitly]
	public void Update()
	{
		float oldValue = CurrentValue;
		// Precedence makes this (differs && Jump) || !Count. With Count off, every frame snaps. A
		// Jump set while the value already equals the target stays pending until the next change.
		if (Math.Abs((CurrentValue - targetValue)) > Mathf.Epsilon && Jump || !Count)
		{
			CurrentValue = targetValue;
			Jump         = false;
		}
		else
		{
			float change = Time.deltaTime*Mathf.Max(countSpeed, minSpeed);
			// Min and Max clamp each step, so the value never overshoots the target in either
			// direction.
			if (CurrentValue < targetValue)
				CurrentValue = Mathf.Min(CurrentValue + change, targetValue);
			else if (targetValue < CurrentValue)
				CurrentValue = Mathf.Max(CurrentValue - change, targetValue);
		}

		int currentValueInt = Mathf.FloorToInt(CurrentValue);

		// Values of 1000 and above use highNumberScale as the base scale instead of 1.
		float scale = currentValueInt < 1000 ? 1.0f : highNumberScale;
		if (Mathf.Abs(CurrentValue - oldValue) > Mathf.Epsilon)
		{
			SetValue(currentValueInt);

			// The pulse adds a random amount of up to ScalePercent to the base scale; with the
			// defaults the scale lies between 1 and 1.5.
			float massageFactor = UnityEngine.Random.value;
			scaleObj.transform.localScale = new Vector3(scale + massageFactor*ScalePercent, scale + massageFactor*ScalePercent, 1f);
			if (scaleIcon != null && scaleIcon.activeInHierarchy)
				scaleIcon.transform.localScale = new Vector3(scale + massageFactor*ScalePercent, scale + massageFactor*ScalePercent, 1f);
		}

		if (Mathf.Abs(CurrentValue - targetValue) < Mathf.Epsilon)
		{
			scaleObj.transform.localScale = Vector3.one * scale;
			
			if (scaleIcon != null && scaleIcon.activeInHierarchy)
				scaleIcon.transform.localScale = Vector3.one*scale;
		}
		
		// startedCounting makes the hide happen once for each counting run, not on every idle
		// frame.
		if (Done && startedCounting && isFadeInOut && Time.time > fadeOutTime)
		{
			startedCounting = false;
			Hide();
		}
	}



	private void SetValue(int currentValueInt)
	{
		// A missing label is logged and skipped, so Awake and Update carry on without writing
		// text.
		if (label == null)
		{
			Log.ErrorNullRef("GUI", "label", this);
			return;
		}

		label.Value = currentValueInt;
		label.UpdateLayout();
	}

	public bool IsActive
	{
		get { return gameObject.activeSelf; }
	}

	public void SetActive(bool isActive)
	{
		// Toggles only the fadeObjects, not this GameObject, whose own state is what IsActive
		// reports.
		for (int i = 0; i < fadeObjects.Length; i++)
		{
			GameObject fadeObject = fadeObjects[i];
			fadeObject.SetActive(isActive);
		}
	}
}
