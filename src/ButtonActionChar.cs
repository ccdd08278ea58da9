/*
 * Hides a left or right arrow by turning off its collider and renderer when stepping by its offset
 * would leave the character range. For example, with charSelect 0, Left gives -1, so that arrow is
 * hidden.
 */
using UnityEngine;

public class ButtonActionChar : MonoBehaviour {

    public enum Action
    {
        Left = -1,Buy = 0, Right = 1
    }
    public Action num;

    void FixedUpdate()
    {
            if (SaloonMain.charSelect + (int)num < 0 || SaloonMain.charSelect + (int)num > GameCore.CharLeight - 1)
            {
                GetComponent<Collider>().enabled = false;
                GetComponent<Renderer>().enabled = false;
            }
            else
            {
                GetComponent<Collider>().enabled = true;
                GetComponent<Renderer>().enabled = true;
            }
    }
}
