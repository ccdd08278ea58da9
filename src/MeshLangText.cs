/*
 * Sets the text from the localisation key txt in Awake and again in Start, re-enabling the text
 * component if it was off; errors are logged rather than thrown.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Замена текста в TextMesh на мультиязычный DataReader
/// </summary>
public class MeshLangText : MonoBehaviour {
    public TextMeshProUGUI Tmsh;
    public string txt;

    // Use this for initialization
    void Awake () {
        try
        {
            Tmsh.text = GameCore.GetLangHash(txt);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
	}

    void Start() {
        try
        {
            if (Tmsh.enabled == false) { Tmsh.enabled = true; }
            Tmsh.text = GameCore.GetLangHash(txt);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    void Update()
    {

    }
}
