/*
 * A clickable building on the map. Start looks up its build record in GameCore by Name and takes
 * that build's timer. BuildActivited opens the window that fits the build's level and timer state.
 * FixedUpdate advances and shows the timer each physics step, fires a one-time animation and
 * tutorial event when the timer finishes, and swaps the sprite and level objects to match the
 * current level. Start must run first, because both methods read SelfBuild and timeUP.timerBuild.
 */
using UnityEngine;

public class Building : MonoBehaviour
{
    public int T1;
    public int T2;
    public AudioClip[] Aclips;
    /// <summary>
    /// Shared audio source taken from GameCore in Start. Aclips index 0 plays when a built building
    /// opens, 1 when the purchase window opens, and 2 while the timer is still running.
    /// </summary>
    AudioSource Asrc;
    public string Name = string.Empty;
    public EnumBuild Ebuild;
    public build SelfBuild;
    public string nameParent = string.Empty;
    public build ParentBuild;
    public MainScript Main;
    public Sprite[] sprites;
    [SerializeField]
    public Sprite[] selfsprite;
    public SpriteRenderer sprR;
    public GameObject[] lvlobjects;
    [SerializeField]
    public TimeBuilding timeUP; //Таймер 
    public bool ReadOnlyTime;

    public ButtonIndex BUID;

    /// <summary>
    /// Set while the timer runs, so the finish animation and event fire once, on the first step
    /// after it completes.
    /// </summary>
    bool butplay = false;
    void Start()
    {
        Asrc = GameCore.ASource;
        SelfBuild = GameCore.GetBuild(Name);
        if (SelfBuild == null)
            Debug.LogError("Здание не найдено проверьте имя");
        timeUP.timerBuild = SelfBuild.TimeIs;
        // If no parent build is found, ParentBuild stays null, which lets a built building open
        // even while its timer is running.
        ParentBuild = GameCore.GetBuild(nameParent);
    }
    public void BuildActivited()
    {
        GameCore.activeBuild = SelfBuild;
        if (SelfBuild.GetLVL() > 0)
        {
            if(timeUP.timerBuild.Done()|| ParentBuild == null)
            {
                GameCore.activeBuildParent = ParentBuild;
                if (Main != null)
                {
                    Asrc.PlayOneShot(Aclips[0]);

                    Window_Controller.Instance.SetBuildNow(SelfBuild);
                    string wname;
                    // Mine opens MineBuild, Shop opens ShopGems, and any other kind opens
                    // ShopInBuild. The same window name is used in the tutorial event.
                    switch (Ebuild)
                    {
                        case EnumBuild.Mine: wname = "MineBuild"; break;
                        case EnumBuild.Shop: wname = "ShopGems"; break;
                        default: wname = "ShopInBuild"; break;
                    }

                    Window_Controller.Instance.OpenWindow(wname);
                    if (GameCore.Trening)
                    {
                        TutEvent.Send("Event_" + wname + "_" + Name);
                    }
                }
            }else
            {
                Asrc.PlayOneShot(Aclips[2]);
                Window_Controller.Instance.SetBuildNow(SelfBuild);
                Window_Controller.Instance.OpenWindow("UpBuild");
            }
        }else {
            if (timeUP.timerBuild.Done())
            {
                Asrc.PlayOneShot(Aclips[1]);
                if (GameCore.Trening)
                {
                    TutEvent.Send("Event_ShopBuild_" + Name);
                }
                Window_Controller.Instance.SetBuildNow(SelfBuild);
                Window_Controller.Instance.OpenWindow("ShopBuild");
            }else
            {
                Asrc.PlayOneShot(Aclips[2]);
                Window_Controller.Instance.SetBuildNow(SelfBuild);
                Window_Controller.Instance.OpenWindow("UpBuild");
            }
        }
    }

    void FixedUpdate()
    {
        if(timeUP.timerBuild.Done())
        {
            if(butplay)
            {
                if (BUID != null)
                {
                    BUID.AnimationPlay();
                }
                butplay = false;
                if (GameCore.Trening)
                {
                    // Uses the GameObject's name here, while the other tutorial events use the
                    // Name field.
                    TutEvent.Send("BuildUp_" + name);
                }
            }
        }else
        {
            timeUP.UpdateNotTick();
            butplay = true;
        }
        if (ReadOnlyTime == false)
            timeUP.Show();

        // Clamps the level to the last sprite, so level 5 with three sprites shows sprite 2.
        sprR.sprite = selfsprite[Mathf.Min(SelfBuild.GetLVL(), selfsprite.Length - 1)];
        // Only the object whose index equals the level is shown. Null slots are skipped, and a
        // level past the end of the array hides all of them.
        for (var i = 0; i < lvlobjects.Length; i++)
        {
            if (lvlobjects[i] != null)
            {
                if (i == SelfBuild.GetLVL())
                {
                    lvlobjects[i].SetActive(true);
                }else
                {
                    lvlobjects[i].SetActive(false);
                }
            }

        }
    }
}
