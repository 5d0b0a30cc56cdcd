/*
 * Runs a horizontal level-select strip whose panel snaps so that the button nearest a center
 * marker sits on it. Update measures each button's distance to the marker. Unless a drag or a
 * click-driven glide is in progress, it eases the panel toward the nearest button, and it starts
 * grow and shrink scale animations whenever the nearest button changes. A click starts
 * GlideToBttn, which holds buttclickchk at 1 until it finishes and so suspends Update's snapping.
 * The saved "btnnum" preference is read at start, to unlock buttons and glide to the saved one,
 * and again on each click, to decide whether the clicked button may open.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class ScrollRectSnap_CS : MonoBehaviour
{
    public AudioSource ButtonSound;
    public GameObject FullScroll,FadeInEnd,FadeOut,MainCar,Position2;
    public GameObject[] Lock; 
    public RectTransform panel; //누르면 시작되는 panel;
    public Button[] bttn; 
    public RectTransform center; 
    public int SaveData;
    float[] distance;
    bool dragging = false;
    int bttnDistance;
    int minButtonNum, lastFrameMinButtonNum, previousMinButtonNum;
    /// <summary>
    /// Set to 1 while a glide coroutine owns the panel position; Update snaps only while it is 0.
    /// </summary>
    int buttclickchk;
    Coroutine scrolling;
     
    void Start()
    {
        

        SaveData = PlayerPrefs.GetInt("btnnum");

        // Every index up to the saved value is unlocked, but only indices 0 to 8 touch Lock, so a
        // saved value above 8 still unlocks just those nine.
        for(int i = 0; i <= SaveData; i++)
        {
            if(i<=8)
            {
                Lock[i].SetActive(false);

            }
        }

        distance = new float[bttn.Length];

        // Spacing is taken from the first two buttons, so the snap targets need at least two
        // buttons at equal steps; button n maps to panel x n * -spacing, e.g. spacing 300 and
        // button 2 give -600.
        bttnDistance = (int)Mathf.Abs(bttn[1].GetComponent<RectTransform>().anchoredPosition.x
            - bttn[0].GetComponent<RectTransform>().anchoredPosition.x);
        if(SaveData != 0)
        {
            buttclickchk = 1;
            scrolling = StartCoroutine(GlideToBttn(SaveData));
            StartCoroutine(GrowButton());
            StartCoroutine(ShrinkButton());
        }
    }
    
     private void Update()
    {
        for (int i = 0; i < bttn.Length; i++) //distance을 계산함
        {
            distance[i] = Mathf.Abs(center.transform.position.x - bttn[i].transform.position.x);      
        }

         float minDistance = Mathf.Min(distance);
 
        for (int i = 0; i < bttn.Length; i++) //최소값이 뭔지 판단함
        {
            // On equal distances the later index wins, because the loop keeps overwriting
            // minButtonNum.
            if (minDistance == distance[i])
            {
                minButtonNum = i;
            }
        }

        if (!dragging&& buttclickchk ==0)
        {
            LerpToBttn(minButtonNum * -bttnDistance);//최소값인 버튼으로 이동
        }
        if(lastFrameMinButtonNum!=minButtonNum)
        {
            previousMinButtonNum = lastFrameMinButtonNum;
            StartCoroutine(GrowButton());
            StartCoroutine(ShrinkButton());
        }
        

        lastFrameMinButtonNum = minButtonNum;
    }
    IEnumerator GrowButton()
    {
        Vector3 from = Vector3.one;
        Vector3 to = new Vector3(1.3f, 1.3f, 1.3f);
        float time = 0f;
        while(time <= 1f)
        {
            bttn[minButtonNum].transform.localScale = Vector3.Lerp(from, to, time);
            // The rate of 5 makes the scale change last about 0.2 s.
            time += Time.deltaTime * 5;
            yield return null;
        }
    }
    IEnumerator ShrinkButton()
    {
        Vector3 from = new Vector3(1.3f, 1.3f, 1.3f);
        Vector3 to = Vector3.one;
        float time = 0f;
        while (time <= 1f)
        {
            bttn[previousMinButtonNum].transform.localScale = Vector3.Lerp(from, to, time);
            time += Time.deltaTime * 5;
            yield return null;
        }
    }
    void LerpToBttn(float position)
    {
        // The fraction deltaTime * 20 closes about one third of the remaining gap per frame at 60
        // fps, so the panel approaches the target with no fixed end time.
        float newX = Mathf.Lerp(panel.anchoredPosition.x, position , Time.deltaTime * 20f); //현재위치에서 타겟포지션, Time.deltatime은 1/플레임
        panel.anchoredPosition = new Vector2(newX, panel.anchoredPosition.y);
    }
    IEnumerator GlideToBttn(int butnum)
    {
        float position = butnum * -bttnDistance;
        float time = 0f;
         while(time <= 1f)
        {
            
            // Lerping from the current x with a growing t eases the motion, and the loop stops
            // once time passes 1, about 0.67 s at the 1.5 rate.
            float newX = Mathf.Lerp(panel.anchoredPosition.x, position, time); //현재위치에서 타겟포지션, Time.deltatime은 1/플레임
            panel.anchoredPosition = new Vector2(newX, panel.anchoredPosition.y);
            time += Time.deltaTime * 1.5f;
            yield return null;
            
        }
        buttclickchk = 0;
    }
    public void StartDrag()
    {
        dragging = true;
    }
    public void EndDrag()
    {
        dragging = false;
    }
    public void buttonclick(int butnum)
    {
        ButtonSound.Play();
        buttclickchk = 1;
        // A scroll still running is stopped, so it cannot clear the flag under the new one.
        if (scrolling != null)
            StopCoroutine(scrolling);
        scrolling = StartCoroutine(GlideToBttn(butnum));

        SaveData = PlayerPrefs.GetInt("btnnum");
        // The button opens only when it is already the centered one and not beyond the saved
        // progress; otherwise the click only scrolls to it.
        if (minButtonNum == butnum && SaveData >= butnum)
        {
            FadeInEnd.SetActive(true);
            FadeOut.SetActive(false);
            // ScrollOff runs one second later to hide the strip and the end fade.
            Invoke("ScrollOff", 1.0f);
            
        }
    }
    public void ScrollOff()
    {
        FadeInEnd.SetActive(false);
        FullScroll.SetActive(false);
         FadeOut.SetActive(true);
    }
}
