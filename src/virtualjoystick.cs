/*
 * Turns pointer drags over a background image into a gear-shift stick with a neutral band and six
 * slots. OnDrag maps the pointer into a -1..1 space, picks GearNum from the zone, confines the
 * knob to that slot's track, and publishes the result as InputDirection on x and z. OnPointerUp
 * parks the knob at a fixed slot position and sets AutoSlider from the gear.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class virtualjoystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    private Image bgImg;
    public Image joystickImg;
    public int GearNum;
    public Slider AutoSlider;
    public Vector3 InputDirection { set; get; }

    private void Start()
    {
        bgImg = GetComponent<Image>();        
        InputDirection = Vector3.zero;
    }

    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 pos = Vector2.zero;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
            pos.x = pos.x / bgImg.rectTransform.sizeDelta.x;
            pos.y = pos.y / bgImg.rectTransform.sizeDelta.y;
 
            // For a pivot of 0 the normalized local point runs 0..1 and x * 2 - 1 gives -1..1,
            // e.g. pos.x 0.8 gives 0.6; for a pivot of 1 it runs -1..0 and x * 2 + 1 gives the
            // same range.
            float x = (bgImg.rectTransform.pivot.x == 1) ? pos.x * 2 + 1 : pos.x * 2 - 1;
            float y = (bgImg.rectTransform.pivot.y == 1) ? pos.y * 2 + 1 : pos.y * 2 - 1;
            // Any |y| under 0.25 is neutral; otherwise the center column (|x| < 0.25) gives 3 up
            // or 4 down, x >= 0.7 gives 5 or 6, and x <= -0.7 gives 1 or 2.
            if(Mathf.Abs(y) < 0.25)
            {
                GearNum = 0;
            }
            else if(x < 0.25 && x > -0.25 && y > 0.25 && GearNum != 5 && GearNum != 1)
            {
                GearNum = 3;
            }
            else if (x < 0.25 && x > -0.25 && y < -0.25 && GearNum != 6 && GearNum != 2)
            {
                GearNum = 4;
            }
            else if (y > 0.25 && x >= 0.7 && GearNum != 3 && GearNum != 1)
            {
                GearNum = 5;
            }
            else if (y < -0.25 && x >= 0.7 && GearNum != 4 && GearNum != 2)
            {
                GearNum = 6;
            }
            else if (y > 0.25 && x <= -0.7 && GearNum != 3 && GearNum != 5)
            {
                GearNum = 1;
            }
            else if (y < -0.25 && x <= -0.7 && GearNum != 4 && GearNum != 6)
            {
                GearNum = 2;
            }
            
            // The clamps keep the knob on the active slot's track: neutral is a horizontal line
            // within ±0.7, and each gear is a vertical line at x 0, 0.7 or -0.7 with |y| capped at
            // 0.7.
            if(GearNum == 0)
            {
                if (x >= 0.7)
                {
                    x = 0.7f;
                }
                else if (x <= -0.7f)
                {
                    x = -0.7f;
                }
                y = 0;
            }
            if (y > 0.25 && GearNum == 3)
            {
                if(y >= 0.7)
                {
                    y = 0.7f;
                }
                x = 0;
                
            }
            if (y < -0.25 && GearNum == 4)
            {
                if(y <= -0.7)
                {
                    y = -0.7f;
                }
                x = 0;
            }
            if (y > 0.2 && GearNum == 5)
            {
                if (y >= 0.7)
                {
                    y = 0.7f;
                }
                x = 0.7f;
            }
            if (y < -0.25 && GearNum == 6)
            {
                if (y <= -0.7)
                {
                    y = -0.7f;
                }
                x = 0.7f;
                
            }
            if (y > 0.25 && GearNum == 1)
            {
                if (y >= 0.7)
                {
                    y = 0.7f;
                }
                x = -0.7f;
                
            }
            if (y < -0.25 && GearNum ==2)
            {
                if(y <= -0.7)
                {
                    y = -0.7f;
                }
                x = -0.7f;
                
            }

            InputDirection = new Vector3(x, 0, y);
            // The knob's offset is the direction times half the background size, e.g. a width of
            // 200 and x 0.7 put it 70 units to the right.
            joystickImg.rectTransform.anchoredPosition =
             new Vector3(InputDirection.x * (bgImg.rectTransform.sizeDelta.x / 2), InputDirection.z * (bgImg.rectTransform.sizeDelta.y / 2));
            
        }
    }

    public virtual void OnPointerDown(PointerEventData ped)
    {
    }
    public virtual void OnPointerUp(PointerEventData ped)
    {
        print("3");
        // On release the knob is parked at a fixed slot position, and AutoSlider is set to 2 in
        // neutral, 1 in gear 6 and 3 in every other gear.
        if (GearNum == 0)
        {
            joystickImg.rectTransform.anchoredPosition = Vector3.zero;
            AutoSlider.value = 2;
        }
        if (GearNum == 1)
        {
            joystickImg.rectTransform.anchoredPosition = new Vector3(-80, 80, 0);
            AutoSlider.value = 3;
        }
        if (GearNum == 2)
        {
            joystickImg.rectTransform.anchoredPosition = new Vector3(-80, -80, 0);
            AutoSlider.value = 3;
        }
        if (GearNum == 3)
        {
            joystickImg.rectTransform.anchoredPosition = new Vector3(0, 80, 0);
            AutoSlider.value = 3;
        }
        if (GearNum == 4)
        {
            joystickImg.rectTransform.anchoredPosition = new Vector3(0, -80, 0);
            AutoSlider.value = 3;
        }
        if (GearNum == 5)
        {
            joystickImg.rectTransform.anchoredPosition = new Vector3(80, 80, 0);
            AutoSlider.value = 3;
        }
        if (GearNum == 6)
        {
            joystickImg.rectTransform.anchoredPosition = new Vector3(80, -80, 0);
            AutoSlider.value = 1;
        }

    }
}
