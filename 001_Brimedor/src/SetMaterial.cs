/*
 * On Awake, logs a deprecation error naming its object and puts the cached material for the
 * configured texture, loaded from under "Textures/", on the renderer as its shared material. It
 * applies offset and tiling only when they are nonzero, then passes itself to PoolService.Destroy.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Serialization;

// Deprecated
public class SetMaterial : MonoBehaviour {

  [FormerlySerializedAs("Texture")]
  [SerializeField]
  [Brimedor.TextureNameField]
  private string texture;

  [FormerlySerializedAs("Renderer")]
  [SerializeField]
  private Renderer materialRenderer;

  [FormerlySerializedAs("Offset")]
  [SerializeField]
  private Vector2 offset = Vector2.zero;

  [FormerlySerializedAs("Tiling")]
  [SerializeField]
  private Vector2 tiling = Vector2.zero;

  public Material Material { get { return this.materialRenderer.sharedMaterial; } }

  [UsedImplicitly]
  private void Awake() {
    Log.Error("Deprecated", ErrorCode.Unknown, "SetMaterial script is deprecated, but is used in " + this.transform.name, this);
    this.materialRenderer.sharedMaterial = MaterialCache.GetMaterial("Textures/" + this.texture, this);

    // A zero vector means unset. Writing through material rather than sharedMaterial gives this
    // renderer its own copy, so the cached material stays unchanged.
    if (this.offset != Vector2.zero) {
      this.materialRenderer.material.mainTextureOffset = this.offset;
    }

    if (this.tiling != Vector2.zero) {
      this.materialRenderer.material.mainTextureScale = this.tiling;
    }

    PoolService.Destroy(this);
  }
}
