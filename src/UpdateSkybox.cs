/*
 * Start sets a new "Skybox/Cubemap" material as the scene skybox and switches default reflections
 * to Custom. It then loops forever, counting every 0.03 s.
 */
using UnityEngine;
using System.Collections;
 
public class UpdateSkybox : MonoBehaviour
{
	IEnumerator Start()
	{
		int id = Shader.PropertyToID("_Tex");
		var skyboxMat = new UnityEngine.Material(Shader.Find("Skybox/Cubemap"));
		RenderSettings.skybox = skyboxMat;
		RenderSettings.defaultReflectionMode = UnityEngine.Rendering.DefaultReflectionMode.Custom;
		int j = 0;
		while( true ) {
			j++;
			yield return new WaitForSeconds(0.03f);
		}
	}
}
