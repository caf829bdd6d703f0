/*
 * Decodes an image stored as a TextAsset in Resources and shows it on this object's RawImage, or
 * else on its Renderer's material. Load starts a coroutine, in play mode only, that sets up the
 * targets on first use and reads the asset either directly or with LoadAsync depending on
 * useAsync. It then decodes the bytes into a reused Texture2D and unloads the TextAsset. state
 * moves through Start, Initialized, Loading and Loaded. Cache loads ResourcePath only when no load
 * has begun, and DestroyTexture drops the texture and returns state to Initialized so a later load
 * can run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadJpegTexture : BehaviourExt
{
	[SerializeField] private string resourcePath;
	[SerializeField] private bool   useAsync;
	public enum LoadState
	{
		Start,
		Initialized,
		Loading,
		Loaded
	}
	
	private RawImage image;
	private bool     initialized;
	private Material material;
	private Texture2D texture2D;
	public Texture2D Texture2D { get { return texture2D; } }

	private LoadState state = LoadState.Start;

	/// <summary>
	/// This is also true before any load starts (Start or Initialized), not only while a load is
	/// under way.
	/// </summary>
	public bool IsLoading { get { return state != LoadState.Loaded; } }

	public string ResourcePath
	{
		get { return resourcePath; }
		set { resourcePath = value; }
	}

	private void Init()
	{
		if (image == null)
			image = GetComponent<RawImage>();

		if (image == null && GetComponent<Renderer>())
			material = GetComponent<Renderer>().material;

		state = LoadState.Initialized;
	}

	public void Load(string path)
	{
		// Loads only while the application is playing.
		if (Application.isPlaying)
		{
			StartCoroutine(LoadTexture(false, path));
		}
	}

	public void Cache()
	{
		// The enum order matters: both Loading and Loaded count as already started.
		if (state >= LoadState.Loading)
			return;
		
		Load(ResourcePath);
	}

	private IEnumerator LoadTexture(bool oneFrameDelay, string path)
	{
		if (state == LoadState.Start)
			Init();
		
		state = LoadState.Loading;

		if (oneFrameDelay)
			yield return null;


		// With neither target present, the object is marked Loaded without reading anything.
		if (image == null && material == null)
		{
			state = LoadState.Loaded;
			yield break;
		}

		if (!string.IsNullOrEmpty(path))
		{
			TextAsset textAsset = null;

			// Precedence makes this !useAsync || (in the editor and not playing); both cases read
			// the asset synchronously.
			if (!useAsync || Application.isEditor && !Application.isPlaying)
			{
				textAsset = Resources.Load(path, typeof (TextAsset)) as TextAsset;
			}
			else
			{
				var request = Resources.LoadAsync(path, typeof (TextAsset));
				while (!request.isDone)
					yield return null;

				textAsset = request.asset as TextAsset;
			}

			if (textAsset == null)
			{
				state = LoadState.Loaded;
				yield break;
			}

			// The 4x4 size is only an initial allocation; LoadImage resizes the texture to the
			// decoded image.
			if (texture2D == null)
				texture2D = new Texture2D(4, 4);

			texture2D.LoadImage(textAsset.bytes);
			// The decoded pixels live in texture2D, so the raw bytes asset can be released
			// straight away.
			Resources.UnloadAsset(textAsset);
			if (image != null)
				image.texture = texture2D;
			else
				material.mainTexture = texture2D;
		}

		state = LoadState.Loaded;
	}

	public void DestroyTexture()
	{
		if (image != null && image.mainTexture != null)
			image.texture = null;

		if (material != null && material.mainTexture != null)
			material.mainTexture = null;

		texture2D = null;

		Resources.UnloadUnusedAssets();

		// Returning to Initialized rather than Start skips Init next time and lets Cache trigger a
		// reload.
		state = LoadState.Initialized;
	}
}
