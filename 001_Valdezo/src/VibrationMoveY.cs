/*
 * Shakes the object along local Y. On every third frame it either shifts by a fresh random amount
 * between min and max, or shifts back by that same amount. Each shift is undone on the following
 * run.
 */
using UnityEngine;

public class VibrationMoveY : MonoBehaviour {

    [SerializeField]
    float min = 0;
    [SerializeField]
    float max = 5;

    Transform t = null;
    int cnt = 0;
    int cnt2 = 0;
    float offset = 0;

	// Use this for initialization
	void Awake () {
        t = transform;
	}
	
	// Update is called once per frame
	void Update () {
        // Only frames 0, 3, 6 and so on reach Run; the rest return early.
        if (cnt2++ % 3 != 0)
        {
            return;
        }
        Run();
	}

    void Run()
    {
        if (cnt++ % 2 == 0)
        {
            offset = Random.Range(min, max);
            OffsetY(offset);
        }
        else
        {
            OffsetY(-offset);
        }
    }

    void OffsetY(float y)
    {
        Vector3 pos = t.localPosition;
        pos.y += y;
        t.localPosition = pos;
    }
}
