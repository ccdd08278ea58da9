/*
 * Gives a button a springy animation. Awake records the rest position, scale, rotation and color.
 * Playing an animation offsets an internal target from rest by the animation's force vectors. Each
 * physics step, the shown pose follows that target through two coupled smoothing steps and settles
 * back to rest, while the tint eases from the animation color to the rest color. An animation can
 * start on click, on enable, or from other code.
 */
using UnityEngine;
using System;

[Serializable]
public class buttonAnim {
    public Vector3 forcePosition;
    public Vector3 forceScale; 
    public Vector3 forceRotation;

    public float fricPosition   = 100;
    public float fricScale   = 100;
    public float fricRotation = 100;

    public float forcefricPosition = 100;
    public float forcefricScale = 100;
    public float forcefricRotation = 100;

    public Color color = Color.white;
    public float fricColor = 50;

    /// <summary>
    /// The constructor sets the fric values to 25 and the forcefric values to 75, replacing the 100
    /// given in the field initializers.
    /// </summary>
    public buttonAnim()
    {
        fricPosition = 25;
        fricScale = 25;
        fricRotation = 25;
        forcefricPosition = 75;
        forcefricScale = 75;
        forcefricRotation = 75;
        color = Color.white;
    }
};

public class ButtonIndex : MonoBehaviour {
    bool actived;
    Vector3 startPosition;
    Vector3 startScale;
    Vector3 startRotation;

    /// <summary>
    /// The temp values are the moving target; the vtemp values are the pose that FixedUpdate
    /// applies to the transform.
    /// </summary>
    Vector3 tempPosition;
    Vector3 tempScale;
    Vector3 tempRotation;

    Vector3 vtempPosition;
    Vector3 vtempScale;
    Vector3 vtempRotation;

    Color startColor;
    Color tempColor;

    public SpriteRenderer comp;
    [SerializeField]
    public buttonAnim[] animations;
    buttonAnim anim;

    public bool onEnable;
    public int onPlay = 0;
    public bool onClick;

    /// <summary>
    /// Changes the rest color that the tint eases back to.
    /// </summary>
    public void setColor(Color col)
    {
        startColor = col;
    }

    public void AnimationPlay(int id)
    {
        // The index wraps around, so id 5 with three animations plays animation 2.
        AnimationPlay(animations[id % animations.Length]);
    }

    public void AnimationPlay(buttonAnim animation)
    {
        anim = animation;
        AnimationPlay();
    }

    /// <summary>
    /// Offsets only the target, so the transform starts moving from where it already is instead of
    /// jumping.
    /// </summary>
    public void AnimationPlay()
    {
        if (anim != null)
        {
            tempPosition    = startPosition - anim.forcePosition;
            tempScale       = startScale - anim.forceScale;
            tempRotation    = startRotation - anim.forceRotation;
            tempColor = anim.color;
        }
    }

    public void AnimationForcePlay(int id)
    {
        AnimationForcePlay(animations[id % animations.Length]);
    }

    public void AnimationForcePlay(buttonAnim animation)
    {
        anim = animation;
        AnimationForcePlay();
    }

    /// <summary>
    /// Also sets the shown pose to the offset, so the transform jumps there at once and then
    /// springs back.
    /// </summary>
    public void AnimationForcePlay()
    {
        if (anim != null)
        {
            tempPosition = startPosition - anim.forcePosition;
            tempScale = startScale - anim.forceScale;
            tempRotation = startRotation - anim.forceRotation;
            vtempPosition = tempPosition;
            vtempScale = tempScale;
            vtempRotation = tempRotation;
            tempColor = anim.color;
        }
    }

    /// <summary>
    /// When an animation is chosen, resets the target and shown pose to rest and takes the current
    /// sprite color. When none is chosen, it only picks the first animation and does not reset
    /// anything.
    /// </summary>
    void Load()
    {
        if (anim != null)
        {
            vtempPosition   = startPosition;
            vtempScale      = startScale;
            vtempRotation   = startRotation;
            tempPosition    = vtempPosition;
            tempScale       = vtempScale;
            tempRotation    = vtempRotation;
            if (comp != null)
            {
                tempColor = comp.color;
            }
        }else
        {
            if(animations.Length > 0)
                anim = animations[0];
        }
    }

    void Awake()
    {
        // The actived flag keeps the rest pose from being captured a second time.
        if (!actived)
        {
            startPosition = transform.localPosition;
            startScale = transform.localScale;
            startRotation = transform.localRotation.eulerAngles;
            if (comp != null)
            {
                startColor = comp.color;
            }
            actived = true;
            Load();
        }
    }
    void OnEnable()
    {
        Load();

        if (onEnable)
        {
            AnimationForcePlay(onPlay);
            if (comp != null)
            {
                // A sprite that is already visible keeps its current color; a hidden one is shown
                // and starts from the animation color.
                if (comp.gameObject.activeSelf == true)
                {
                    tempColor = comp.color;
                }
                else
                {
                    comp.gameObject.SetActive(true);
                    tempColor = anim.color;
                }
                comp.color = tempColor;
            }
            transform.localPosition = tempPosition;
            transform.localScale    = tempScale;
            transform.localRotation    = Quaternion.Euler(tempRotation);
        }
    }
    void OnMouseDown()
    {
        if (onClick)
        {
            AnimationPlay(onPlay);
        }
    }
    void FixedUpdate()
    {
        if (actived)
        {
            if(anim != null)
            {
                // Rates are scaled by Time.fixedDeltaTime * 60, which is 1 when fixedDeltaTime is
                // 1/60. For example, with forcePosition.y 1, forcefric 75 and fric 25, the target
                // starts at -1 and the shown pose at 0. The shown pose moves to 0.75, then the
                // target moves to -1 + 1.75 * 0.25 = -0.5625.
                vtempPosition   += (startPosition - tempPosition) * (anim.forcefricPosition / 100) * Time.fixedDeltaTime * 60;
                vtempScale      += (startScale - tempScale) * (anim.forcefricScale / 100)* Time.fixedDeltaTime * 60;
                vtempRotation   += (startRotation - tempRotation) * (anim.forcefricRotation / 100)* Time.fixedDeltaTime * 60;

                tempPosition    += (vtempPosition - tempPosition) * (anim.fricPosition / 100)* Time.fixedDeltaTime * 60;
                tempScale       += (vtempScale - tempScale) * (anim.fricScale / 100)* Time.fixedDeltaTime * 60;
                tempRotation    += (vtempRotation - tempRotation) * (anim.fricRotation / 100)* Time.fixedDeltaTime * 60;
                // Color eases straight toward rest. With fricColor 50, red goes from 0 to 0.5,
                // then 0.75, on its way to a rest value of 1.
                tempColor.r     += (startColor.r - tempColor.r) * (anim.fricColor / 100)* Time.fixedDeltaTime * 60;
                tempColor.g     += (startColor.g - tempColor.g) * (anim.fricColor / 100)* Time.fixedDeltaTime * 60;
                tempColor.b     += (startColor.b - tempColor.b) * (anim.fricColor / 100)* Time.fixedDeltaTime * 60;
                tempColor.a     += (startColor.a - tempColor.a) * (anim.fricColor / 100)* Time.fixedDeltaTime * 60;

                if (comp != null)
                {
                    comp.color = tempColor;
                }
                transform.localPosition = vtempPosition;
                transform.localScale = vtempScale;
                transform.localRotation = Quaternion.Euler( vtempRotation );
            }

        }
    }
}
