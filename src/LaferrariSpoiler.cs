/*
 * Flips a spoiler between up and down on each Door call, swapping the button sprite and playing
 * the matching animation. Further calls are ignored for two seconds, until DoorTime sets
 * DoorTimeChk back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaferrariSpoiler : MonoBehaviour
{
    public int DoorTimeChk = 1;
    public Animator anim;
    /// <summary>
    /// 0 means down and 1 means up; any other value makes Door do nothing.
    /// </summary>
    public int DoorChk;
    public Image Doorobject;
    public Sprite Dooroff;
    public Sprite Dooron;

    public void OnEnable()
    {

    }
    public void Door()
    {
        if (DoorChk == 0 && DoorTimeChk == 1)
        {
            DoorChk = 1;
            DoorTimeChk = 0;
            // Invoked by name, so renaming DoorTime never ends the cooldown.
            Invoke("DoorTime", 2f);
            Doorobject.sprite = Dooron;
            anim.Play("Laferrari_SpoilerUp");

        }
        else if (DoorChk == 1 && DoorTimeChk == 1)
        {
            DoorChk = 0;
            DoorTimeChk = 0;
            Invoke("DoorTime", 2f);
            Doorobject.sprite = Dooroff;
            anim.Play("Laferrari_SpoilerDown");

        }
    }
    void DoorTime()
    {
        DoorTimeChk = 1;
    }
}
