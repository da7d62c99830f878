/*
 * Applies the same sprite-sheet stepping to the _MainTex and _AlphaTex properties of the
 * renderer's material, each on its own. Each flag decides whether its texture advances, and both
 * advance on the same tick, each from its own current offset.
 */
using UnityEngine;

public class UVRollMulti02 : MonoBehaviour {
	private float timer;
	public float interval = 1;
	public float Xstep = 4f;
	public float Ystep = 1f;
	
	public bool _MainTex = true;
	public bool _AlphaTex = true;
	
	void Update(){
		timer += Time.deltaTime;
		if(timer >= interval){
			if(_MainTex) TexRoll("_MainTex");
			if(_AlphaTex) TexRoll("_AlphaTex");

			timer = 0.0f;
		}
	}

	private void TexRoll(string TexName){

		float oneSheetWitdh=1.0f/Xstep;
		float limitXKeepValue=1.0f-oneSheetWitdh;

		float oneSheetHeight=1.0f/Ystep;
		// With the defaults Xstep 4 and Ystep 1 the y limit is 0, so a row wrap sets y to -1 and
		// every wrap returns to (0,0).
		float limitYKeepValue=(1.0f-oneSheetHeight)*-1;
	

		var texture = TexName;
	
		GetComponent<Renderer>().material.SetTextureOffset(texture, 
		            new Vector2 (GetComponent<Renderer>().material.GetTextureOffset(texture).x+oneSheetWitdh, 
		             GetComponent<Renderer>().material.GetTextureOffset(texture).y));

		Vector2 currentOffset=GetComponent<Renderer>().material.GetTextureOffset(texture);

		if( currentOffset.x > limitXKeepValue){
			GetComponent<Renderer>().material.SetTextureOffset(texture, 
			            new Vector2 (0, GetComponent<Renderer>().material.GetTextureOffset(texture).y-oneSheetHeight));
			if(GetComponent<Renderer>().material.GetTextureOffset(texture).y<limitYKeepValue){
				GetComponent<Renderer>().material.SetTextureOffset(texture, new Vector2 (0, 0));
			}
		}


	}
}
