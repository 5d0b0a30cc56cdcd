/*
 * Toggles a spoiler up or down on each Door call, playing the matching animation and swapping the
 * button sprite. DoorTimeChk blocks further toggles for 2 s until DoorTime sets it back.
 */
using UnityEngine;
using UnityEngine.UI;



public class BugattiSpoiler : MonoBehaviour
{
    public Animator anim;

    public int DoorTimeChk = 1;
    public int DoorChk;

    public Sprite Dooroff;
    public Sprite Dooron;

    public Image Doorobject;
    public void OnEnable()
    {

    }
    public void Door()
    {

        // DoorChk 0 means lowered; calls made during the 2 s lock do nothing.
        if (DoorChk == 0 && DoorTimeChk == 1 )
        {
            DoorChk = 1;
            DoorTimeChk = 0;
            Invoke("DoorTime", 2f);
            Doorobject.sprite = Dooron;
            anim.Play("Bugatti_spoiler_up");

        }
        else if (DoorChk == 1 && DoorTimeChk == 1 )
        {
            DoorChk = 0;
            DoorTimeChk = 0;
            Invoke("DoorTime", 2f);
            Doorobject.sprite = Dooroff;
            anim.Play("Bugatti_spoiler_down");
        }
    }
    void DoorTime()
    {
        DoorTimeChk = 1;
    }


}
