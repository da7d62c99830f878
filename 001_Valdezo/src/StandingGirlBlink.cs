/*
 * Shows and hides EyesObject in a loop. It stays hidden for a random interval between BlinkTimeMin
 * and BlinkTimeMax seconds, then shows for OpenEyesTime seconds, then hides and draws a fresh
 * interval.
 */
using UnityEngine;

[System.Serializable]
public class StandingGirlBlink : MonoBehaviour {
	[SerializeField]
	private float BlinkTimeMin;
	[SerializeField]
	private float BlinkTimeMax;
	[SerializeField]
	private float OpenEyesTime;
	[SerializeField]
	private GameObject EyesObject;

	private float BlinkTime;
	private float BlinkTimeTmp;


	void Start () {
		EyesObject.SetActive(false);
	}


	void Update () {
		// Zero marks that a new interval is needed. The final branch resets both timers to zero,
		// so each cycle draws its own random length.
		if (BlinkTime == 0) {
			BlinkTime = Random.Range (BlinkTimeMin, BlinkTimeMax);
		}

		if (BlinkTimeTmp < BlinkTime) {
			BlinkTimeTmp += Time.deltaTime;
		} else if (BlinkTimeTmp < BlinkTime + OpenEyesTime) {
			EyesObject.SetActive(true);
			BlinkTimeTmp += Time.deltaTime;
		} else {
			EyesObject.SetActive(false);
			BlinkTimeTmp = 0;
			BlinkTime = 0;
		}
	}
}
