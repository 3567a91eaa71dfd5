using UnityEngine;

[ExecuteInEditMode]
public class PostProcessing : MonoBehaviour
{
    public Color intensity;
    public int xResolution;
    public int yResolution;
    public int colorResolution;
    Material material;
    /// <summary>
    /// Uniforms are set here; the tint is handed on again each frame in OnRenderImage, so changes
    /// made in play reach the shader.
    /// </summary>
    void Awake()
    {
        material = new Material(Shader.Find("Hidden/BWDiffuse"));
        material.SetColor("_intensity",intensity);
        material.SetInt("_xResolution",xResolution);
        material.SetInt("_yResolution", yResolution);
        material.SetInt("_colorResolution", colorResolution);
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // Point filtering keeps the downsampled pixels hard-edged instead of blurred.
        source.filterMode = FilterMode.Point;
        material.SetColor("_intensity",intensity);
        Graphics.Blit(source,destination,material);
    }
}
