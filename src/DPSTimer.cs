/*
 * Shows a floating text that moves with a given velocity. It keeps its color for Tlive seconds,
 * fades from color[0] to color[1] over the last TOff seconds, then disables itself so it can be
 * reused.
 */
using UnityEngine;
using TMPro;

public class DPSTimer : MonoBehaviour {

    public TextMeshPro TMesh;
    public float Tlive = 2f; //Секундная задержка
    public float TOff = 1.0f; //Секундная задержка для сдвига цветов

    float TempLive;

    public Vector2 velthis;

    public Color[] color;
    public float depth;

    void OnEnable()
    {
        TempLive = Tlive + TOff;
        TMesh.color = color[0];
    }

    void Start()
    {
        TempLive = Tlive + TOff;
        TMesh.color = color[0];
    }

    public void ActiveSelfWith(Vector2 pos, Vector2 vec, string txt, Color col)
    {
        transform.position = new Vector3(pos.x, pos.y, depth);
        TMesh.text = txt;
        // Set before SetActive, so that OnEnable applies the new color.
        color[0] = col;
        gameObject.SetActive(true);

        GetComponent<Rigidbody2D>().velocity = vec;
    }

    void FixedUpdate()
    {
        velthis = GetComponent<Rigidbody2D>().velocity;

        TempLive -= Time.deltaTime;
        // With Tlive 2 and TOff 1, fading starts after 2 s and is halfway done at TempLive 0.5.
        if (TempLive < TOff)
            TMesh.color = Color.Lerp(color[1], color[0], TempLive / TOff);

        if (TempLive < 0)
            gameObject.SetActive(false);
    }
}
