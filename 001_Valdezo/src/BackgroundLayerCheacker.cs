/*
 * Keeps this object and all its children on the layer it had at Awake, restoring them every frame
 * if the layer changes.
 */
using UnityEngine;

public class BackgroundLayerCheacker : MonoBehaviour {

	public BackgroundLayerCheacker ()
	{
	}

	GameObject go_;
	Transform transform_;
	int originalLayer_ ;

	void Awake(){
		go_ = gameObject ;
		originalLayer_ = go_.layer;
		transform_ = transform;
	}

	void Update () 
	{
		if(originalLayer_ != go_.layer){
			go_.layer = originalLayer_;
			NGUITools.SetChildLayer(transform_, originalLayer_);
		}
	}
}
