/*
 * Steps the renderer's main texture offset through a sprite-sheet grid, one cell every interval
 * seconds: right along a row, then one row down, and back to (0,0) after the last row.
 */
using UnityEngine;

public class UVRollMulti01 : MonoBehaviour {
	private float timer;
	public float interval = 1;
	public float Xstep = 8f;
	public float Ystep = 4f;
	
	void Update(){

		float oneSheetWitdh=1.0f/Xstep;
		float limitXKeepValue=1.0f-oneSheetWitdh;
		
		float oneSheetHeight=1.0f/Ystep;
		// With Xstep 8 and Ystep 4, x shows 0 to 0.875 and wraps when it reaches 1.0, while y goes
		// 0, -0.25, -0.5, -0.75 and then -1.0, which resets to the origin.
		float limitYKeepValue=(1.0f-oneSheetHeight)*-1;
		timer += Time.deltaTime;
		if(timer >= interval){
			GetComponent<Renderer>().material.mainTextureOffset=
				new Vector2 (GetComponent<Renderer>().material.mainTextureOffset.x+oneSheetWitdh, 
				                    GetComponent<Renderer>().material.mainTextureOffset.y);

			Vector2 currentOffset=GetComponent<Renderer>().material.mainTextureOffset;

			if( currentOffset.x > limitXKeepValue){
				GetComponent<Renderer>().material.mainTextureOffset=
					new Vector2 (0, GetComponent<Renderer>().material.mainTextureOffset.y-oneSheetHeight);
				if(GetComponent<Renderer>().material.mainTextureOffset.y<limitYKeepValue){
					GetComponent<Renderer>().material.mainTextureOffset=new Vector2 (0, 0);
				}
			}



			timer = 0.0f;
		}
	}
}
