/*
 * Adds a debug button under this object at start, and each click spawns another connection
 * selector prefab at the world origin.
 */
using UnityEngine;

public class DevServerChanger : MonoBehaviour {

    void Start()
    {
        GameObject button = Instantiate(Resources.Load("Prefab/Title/DevChangeButton")) as GameObject;
        button.transform.SetParent(this.transform);
        // SetParent keeps world scale, so the button is reset to unit scale under its new parent.
        button.transform.localScale = Vector3.one;
        UIButton uiButton = button.GetComponent<UIButton>();
        EventDelegate.Set(uiButton.onClick, OnButtonClick);
    }

    void OnButtonClick()
    {
        GameObject connectionSelecter = (GameObject)Resources.Load("Prefab/Debug/ConnectionSelecter");
        Instantiate(connectionSelecter, new Vector3(0, 0, 0), Quaternion.identity);
    
    }
}
