/*
 * Post effect that blits each camera frame through a material built from GrayShader, passing it
 * the clamped intensity every frame; Start disables it where image effects or the shader are
 * unsupported.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class GrayScale : MonoBehaviour  
{
	public Shader GrayShader;
	public float intensity = 0.5f;
	
	/// <summary>
	/// Static, so every instance shares the material built from the first shader read.
	/// </summary>
	private static Material m_Material = null;
	protected Material material
	{
		get {
			if (m_Material == null)
			{
				m_Material = new Material(GrayShader);
				m_Material.hideFlags = HideFlags.DontSave;
			}
			return m_Material;
		}
	}
	
	void Start ()
	{
		if(!SystemInfo.supportsImageEffects)
		{
			enabled = false;    
		}
		
	    if(GrayShader == null || !material.shader.isSupported)
		{
			enabled = false;
		}
	}
	
	void Update()   
	{
		intensity = Mathf.Clamp01(intensity);
		material.SetFloat("_Intensity", intensity);
	}
	
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{  
		Graphics.Blit (source,destination, material);  
	}
}
