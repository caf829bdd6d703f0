/*
 * Fades the alpha of child renderer materials in or out over FadingLength, after an optional
 * Delay, each time the component is enabled. Awake collects per-renderer material copies that have
 * a _Color property, and blanks them first when fading in. After a fade in, the component disables
 * itself. After a fade out, the object returns to its pool when pooling is set and a Prefab is
 * known; otherwise the material copies and the object, or Root, are destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeInOut : PausableCoroutineBehaviour
{
	public float FadingLength = 0.1f;

	public bool FadeIn;

	public float Delay;

	public GameObject Root;

	[SerializeField]
	private bool pool;

	[System.NonSerialized]
	private GameObject prefab;

	private List<Material> materials = new List<Material>();

	private Color cachedColor;

	public GameObject Prefab
	{
		get { return prefab; }
		set { prefab = value; }
	}

	public override void Awake()
	{
		base.Awake();
		materials.Clear();
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++)
		{
			Renderer renderer = renderers[i];
			if (!renderer)
			{
				Log.ErrorNullRef("VisualEffect", "renderers[" + i + "]", this);
			}
			else
			{
				Material originalMaterial = renderer.sharedMaterial;

			    // The shared material is checked first, so renderers without a _Color property
			    // never get a material copy.
			    if (!originalMaterial) continue;

			    if (!originalMaterial.HasProperty("_Color")) continue;

			    Material material = renderer.material;
				if (!material)
				{
					Log.ErrorNullRef("VisualEffect", "material", renderer);
				}
				else
				{
					if (FadeIn)
					{
						Color color = material.color;
						color.a = 0f;
						material.color = color;
					}
					materials.Add(material);
				}
			}
		}
	}

	public void OnEnable()
	{
		StartPausableCoroutine(DoFadeOut());
	}

	private IEnumerator DoFadeOut()
	{
		float delayTime = 0f;
		while (delayTime < Delay)
		{
			delayTime += Time.deltaTime;
			yield return null;
		}
		float time = 0f;
		while (time < FadingLength)
		{
			for (int i = 0; i < materials.Count; i++)
			{
				Material mat = materials[i];
				if (mat != null)
				{
					Color color = mat.color;
					if (FadeIn)
					{
						// With FadingLength 0.1, time 0.05 gives alpha 0.5. The loop can exit
						// before reaching the end value, hence the explicit set to 1 after a fade
						// in.
						color.a = Mathf.Lerp(0f, 1f, time / FadingLength);
					}
					else
					{
						color.a = Mathf.Lerp(1f, 0f, time / FadingLength);
					}
					mat.color = color;
				}
			}
			time += Time.deltaTime;
			yield return null;
		}
		if (FadeIn)
		{
			SetAllMaterialAlphas(1f);
			this.enabled = false;
		}
		else if (pool && Prefab != null)
		{
			PutInPool();
		}
		else
		{
			for (int i = 0; i < materials.Count; i++)
			{
				Material mat = materials[i];
				PoolService.Destroy(mat);
			}
			PoolService.Destroy((!Root) ? (this.GameObject) : Root);
		}
	}

	private void SetAllMaterialAlphas(float alpha)
	{
		for (int i = 0; i < materials.Count; i++)
		{
			Material material = materials[i];
			Color color = material.color;
			color.a = alpha;
			material.color = color;
		}
	}
	public void PutInPool()
	{
		PoolService.Put (Prefab, GameObject);
		SetAllMaterialAlphas (1f);
	}

	public void OnDestroy()
	{
		if (pool)
		{
		}
	}
}
