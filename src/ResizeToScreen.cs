/*
 * Fits an object to the screen's aspect. On the first enable it records the local position and
 * scale and collapses the scale to zero. Each fixed step then restores them, multiplying y
 * position by AspectCamY when pos is set. When scale is set, y scale is multiplied by AspectCamY
 * and x scale divided by AspectCamX, with multipliers applied.
 */
using UnityEngine;

/// <summary>
/// Замена расположения и маштабов объекта под разные соотношения сторон на С#
/// </summary>
public class ResizeToScreen : MonoBehaviour {

    public bool pos;
    public float multyPos = 1.0f;
    public bool scale;
    public float multyScale = 1.0f;

    Vector3 tPos;
    Vector3 tScale;


    bool onemoretime = true;

    void OnEnable()
    {
        // Later enables keep the first recorded values.
        if (onemoretime)
        {
            onemoretime = false;
            tPos = transform.localPosition;
            tScale = transform.localScale;
            transform.localScale = Vector3.zero;
        }
    }

	void FixedUpdate () {
        if (pos)
        {
            Vector3 temp1 = tPos;
            temp1.y *= GameCore.AspectCamY;
            transform.localPosition = temp1 * multyPos;
        }else{
            transform.localPosition = tPos;
        }

        //=== Разрешение на маштаб ==
        if (scale)
        {
            Vector3 temp = tScale;
            temp.y *= GameCore.AspectCamY;
            temp.x /= GameCore.AspectCamX;
            transform.localScale = temp * multyScale;
        }
        else
        {
            transform.localScale = tScale;
        }
    }
}
