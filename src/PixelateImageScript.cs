/*
 * Passes each rendered camera image through effectMaterial's shader, in edit mode as well as play
 * mode.
 */
using UnityEngine;

[ExecuteInEditMode]       
public class PixelateImageScript : MonoBehaviour
{
    public Material effectMaterial;

    void OnRenderImage (RenderTexture src, RenderTexture dst) {
        Graphics.Blit (src, dst, effectMaterial);
    }
}
