/*
 * Shows a texture from Resources on this object's RawImage or Renderer material only while the
 * object is enabled. OnEnable tries a high-resolution variant (resourcePath plus
 * highresPathExtension) when either screen dimension exceeds maxLowresScreenSize, and falls back
 * to the base path. It also counts a reference under resourcePath in a static dictionary shared by
 * every instance. OnDisable and OnDestroy release that reference, and the texture is unloaded only
 * when the count for the path reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadTextureWhileEnabled : MonoBehaviour
{
	public string resourcePath;
	public string highresPathExtension = "_x2";
	private bool    forceLowres;
	public int      maxLowresScreenSize = 1024;
	[SerializeField] private Rect   uvRectangle = new Rect(0f, 0f, 1f, 1f);
	private RawImage image;
	private bool     initialized;
	private Material material;
	/// <summary>
	/// Ensures each enable releases at most one count, even though both OnDisable and OnDestroy
	/// call UnloadTexture.
	/// </summary>
	private bool     textureCounted;

	private static Dictionary<string, int> resourcesLoaded = new Dictionary<string, int>();

	private void Init()
	{
		if (image == null)
			image = GetComponent<RawImage>();

		if (image == null)
		{
			var renderer = GetComponent<Renderer>();
			if (renderer != null)
				material = renderer.material;
		}

		initialized = true;
	}

	public void OnEnable()
	{
		if (!initialized)
			Init();

		if (image == null && material == null)
		{
			Log.WarnNullRef("Resources", "material", this);
			return;
		}

		var finalResourcePath = resourcePath;

		// Try fetching higher resolution image if the device has high
		// enough resolution. Android devices don't report good dpi
		// values, so screen size has to be used instead.
		Texture resource = null;
		// Example: at 1920x1080 with the default 1024, it tries resourcePath + "_x2" first; at
		// 1024x768 it loads only the base path.
		bool isHighres = !forceLowres && (Screen.height > maxLowresScreenSize || Screen.width > maxLowresScreenSize) && !string.IsNullOrEmpty(highresPathExtension);
		if (isHighres)
		{
			finalResourcePath = resourcePath + highresPathExtension;
			resource = (Texture) Resources.Load(finalResourcePath);
		} 

		if (resource == null)
		{
			finalResourcePath = resourcePath;
			resource = Resources.Load(finalResourcePath) as Texture;
		}


		// The count is kept under the base resourcePath, whichever variant was loaded and even
		// when loading failed, so enable and disable stay balanced.
		if (resourcesLoaded.ContainsKey(resourcePath))
			resourcesLoaded[resourcePath]++;
		else
			resourcesLoaded.Add(resourcePath, 1);
		textureCounted = true;

		if (resource != null)
		{
			if (image != null)
			{
				image.texture = resource;
				image.uvRect  = uvRectangle;
			}
			else
			{
				material.mainTexture = resource;
			}
		}
		else
		{
			Log.Error("Resources", ErrorCode.TextureNotFoundInResources, "Texture not found in resources on " + finalResourcePath + ".", finalResourcePath, gameObject);
		}
	}

	public void OnDisable()
	{
		UnloadTexture();
	}

	public void OnDestroy()
	{
		UnloadTexture();
		
		if (material != null)
		{
			// renderer.material gives this object its own material instance, so that instance is
			// destroyed here along with the object.
			PoolService.Destroy(material);
			material = null;
		}
	}

	private void UnloadTexture()
	{
		if (textureCounted && resourcesLoaded.ContainsKey(resourcePath))
		{
			textureCounted = false;
			resourcesLoaded[resourcePath]--;
			// When the last user of the path goes away, whichever texture the image or material
			// holds is unloaded and the reference is cleared.
			if (resourcesLoaded[resourcePath] <= 0)
			{
				if (image != null)
				{
					var texture = image.mainTexture;
					if (texture != null)
						Resources.UnloadAsset(texture);

					image.texture = null;
				}
				else if (material != null && material.mainTexture != null)
				{
					Resources.UnloadAsset(material.mainTexture);
					material.mainTexture = null;
				}
			}
		}
	}
}
