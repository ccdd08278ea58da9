/*
 * Calls a named method through SendMessage on configured GameObjects when this object is clicked,
 * optionally after an invTime delay. The value passed is parsed from text according to its
 * declared type.
 */
using UnityEngine;

[System.Serializable]
public  class ButtonActionSettings {
    public enum EnumType{Int, Float, Bool , String , Null}
    public GameObject obj;
    public string methodName;
    public string value;
    public EnumType type;

    public void Send()
    {
        if (obj == null)
        {
            return;
        }

        // Targets that are missing, or that are inactive themselves, are skipped without sending
        // anything.
        if (!obj.activeSelf)
        {
            return;
        }

        switch(type)
        {
            // Parse throws on text that does not match the type, for example the value "yes" with
            // type Bool.
            case EnumType.Bool : obj.SendMessage(methodName, bool.Parse(value)); break;
            case EnumType.Int: obj.SendMessage(methodName, int.Parse(value)); break;
            case EnumType.Float: obj.SendMessage(methodName, float.Parse(value)); break;
            case EnumType.String: obj.SendMessage(methodName, value); break;
            case EnumType.Null: default: obj.SendMessage(methodName); break;
        }
    }
}
public class ButtonAction : MonoBehaviour {
    [SerializeField]
    public ButtonActionSettings[] objectives;
    public float invTime = 0f;

    public void InvokeTime()
    {
        foreach(ButtonActionSettings a in objectives)
        {
            a.Send();
        }
    }

    void OnMouseDown()
    {
        Invoke("InvokeTime", invTime);
    }
}
