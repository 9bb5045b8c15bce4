/*
 * Renders the camera into a screen-sized texture at Start, then blits that texture through the
 * material's first pass to the output whenever a material is set.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour {
	public Material mat;
	public Camera cam; 
	RenderTexture texture;
	void Start(){
		texture = new RenderTexture(Screen.width,Screen.height,24); 
		cam.targetTexture = texture;
	}
	void OnRenderImage(RenderTexture source ,RenderTexture destination){ 
		if(mat){ 
			Graphics.Blit(texture,destination,mat,0); 
		} 
	}
	void OnDisable(){
		texture.Release();
	}
}
