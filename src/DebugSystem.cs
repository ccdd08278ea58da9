using UnityEngine;
using UnityEngine.Advertisements;

public class DebugSystem : MonoBehaviour {
    public GameObject dobj;
    public bool actived = false;

    // Use this for initialization
    void Start () {
    }

    /// <summary>
    /// Private, so these are reached by name through SendMessage.
    /// </summary>
    void AddGems(int n)
    {
        GameCore.AddGems(n);
    }
    void AddCoin(long n)
    {
        GameCore.AddCoins(n);
    }
    
    // Update is called once per frame
    void Update () {
        // The Android Menu key toggles the debug panel.
        if(Input.GetKeyDown(KeyCode.Menu))
        {
            actived = !actived;
            dobj.SetActive(actived);
        }
	}
}
