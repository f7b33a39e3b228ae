/*
 * Sets _Outline and _OutlineColor through the sprite's property block each frame while enabled, in
 * edit mode too, and turns _Outline off on disable.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteOutline : MonoBehaviour {
   private SpriteRenderer spriteRenderer;
   public Color color = Color.white;

   void OnEnable() {
     spriteRenderer = GetComponent<SpriteRenderer>();
     UpdateOutline(true);
   }
   
   void OnDisable() {
     UpdateOutline(false);
   }

   void Update() {
     UpdateOutline(true);
   }

   void UpdateOutline(bool outline) {
     MaterialPropertyBlock mpb = new MaterialPropertyBlock();
     // Reads the existing block first so other per-renderer properties are kept.
     spriteRenderer.GetPropertyBlock(mpb);
     mpb.SetFloat("_Outline", outline ? 1f : 0);
     mpb.SetColor("_OutlineColor", color);
     spriteRenderer.SetPropertyBlock(mpb);
   }
}
