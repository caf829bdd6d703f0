/*
 * Fades the color of every renderer's material under this object through a gradient. Fade-in
 * covers the first half of the gradient, then an idle hold follows, and fade-out covers the second
 * half. Awake collects per-renderer material instances, Start calls Initialize to begin the
 * fade-in, and PausableUpdate advances the state. Stop starts the fade-out, and IsAlive turns
 * false when it ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class VisualEffectMesh : PausableBehaviour {
	[SerializeField]
	private float fadeInTime;
	[SerializeField]
	private float fadeOutTime;
	[SerializeField]
	private float lifetime;
	[SerializeField]
	private bool useLifetime;

	[SerializeField]
	private string colorProperty = "_Color";
	[SerializeField]
	private Gradient fadeInOut;

	private List<Material> materials;
	private bool hasLifetime;

	private void Start() {
		Initialize();
	}

	public bool IsAlive { get; private set; }

	private FadeState fadeState;
	private float stateTimeLeft;
	private float totalStateTime;

	private enum FadeState {
		FadeIn,
		Idle,
		FadeOut,
		Finished
	}

	public void Initialize() {
		IsAlive = true;
		SetFadeAmount(0f);
		fadeState = FadeState.FadeIn;
		SetStateTimeLeft(fadeInTime);
	}

	private void SetStateTimeLeft(float totalTime) {
		totalStateTime = totalTime;
		stateTimeLeft = totalTime;
	}

	private void SetFadeAmount(float delta) {
		var color = fadeInOut.Evaluate(delta);

		foreach (var material in materials) {
			material.SetColor(colorProperty, color);
		}
	}

	public override void Awake() {
		base.Awake();
		FindMaterials();
	}

	private void FindMaterials() {
		materials = new List<Material>();

		var renderers = GetComponentsInChildren<Renderer>();

		for (var i = 0; i < renderers.Length; i++) {
			var r = renderers[i];

			if (!r) {
				Log.ErrorNullRef("VisualEffect", "renderers[" + i + "]", this);
				continue;
			}

			var m = r.sharedMaterial;

			if (!m)
				continue;

			if (!m.HasProperty(colorProperty)) {
				Log.Error("VisualEffect", ErrorCode.None, "Material for " + r.name + " doesn't have property: " + colorProperty, this);
				continue;
			}

			// Reading material gives this renderer its own material copy, so a color change does
			// not touch other users of the shared material.
			var newM = r.material;

			if (!newM) {
				Log.ErrorNullRef("VisualEffect", "material", r);
				continue;
			}

			materials.Add(newM);
		}
	}

	protected override void PausableUpdate() {
		if (!IsAlive)
			return;

		stateTimeLeft -= Time.deltaTime;

		switch (fadeState) {
			// With fadeInTime 2 and 0.5 seconds left, the gradient is sampled at (1 - 0.25) * 0.5
			// = 0.375.
			case FadeState.FadeIn:
				if (stateTimeLeft <= 0f) {
					SetFadeAmount(.5f);
					SetStateTimeLeft(lifetime);

					fadeState = FadeState.Idle;
				}
				else
					SetFadeAmount((1f - stateTimeLeft / totalStateTime) * .5f);
			break;

			case FadeState.Idle:
				// Without useLifetime the effect idles until Stop is called.
				if (useLifetime && stateTimeLeft <= 0f)
					Stop();
			break;

			// With fadeOutTime 1 and 0.25 seconds left, the sample is (2 - 0.25) * 0.5 = 0.875.
			case FadeState.FadeOut:
				if (stateTimeLeft <= 0f) {
					SetFadeAmount(1f);

					IsAlive = false;
				}
				else
					SetFadeAmount((2f - stateTimeLeft / totalStateTime) * .5f);
			break;
		}
	}

	public void Stop() {
		fadeState = FadeState.FadeOut;
		SetStateTimeLeft(fadeOutTime);
	}
}
