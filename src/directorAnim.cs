/*
 * Scrolls one material's texture offset at uvAnimationRate per second, 8 along U by default, and
 * keeps advancing the offset while the renderer is hidden.
 */
using UnityEngine;

public class directorAnim : MonoBehaviour {
	
	public int  materialIndex  = 0;
	public Vector2 uvAnimationRate = new Vector2( 8f, 0.0f );
	public string textureName = "_MainTex";
	
	Vector2 uvOffset = Vector2.zero;
	
	void LateUpdate()
	{
		uvOffset += ( uvAnimationRate * Time.deltaTime );
		if(renderer.enabled )
		{
			renderer.materials[ materialIndex ].SetTextureOffset( textureName, uvOffset );
		}
	}
}
