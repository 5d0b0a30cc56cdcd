/*
 * Flies the camera through the ToCamera viewpoints in a loop. A coroutine eases position and
 * rotation toward the current viewpoint while Update watches the distance to switch targets. Near
 * a viewpoint a fade object shows for 2 s, then the index advances and the lerp time restarts.
 * Start also shows each license panel whose PlayerPrefs flag is 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class cameraMoveTest : MonoBehaviour
{
    #region Variables
    public Text ButtonText;
    public GameObject[] ToCamera;
    public int i;
    public float LerpTime = 100f;
    private float currentLerptime = 0f;
    public float Perc;

    public float Camdistance;

    public GameObject FadeShowAni;

    public int SWvar;
	#endregion // Variables

    // 운전면허 UI 표시

    public GameObject Driverlicense1;
    public GameObject Driverlicense2;

    public int FreeJuhangvar1;
    public int FreeJuhangvar2;
    #region Main methods
    void Start()
    {
        FadeShowAni.SetActive(false);
        StartCoroutine(UpdateMove());


        // GetInt returns 0 for a missing key, so without saved flags neither panel is shown.
        FreeJuhangvar1 = PlayerPrefs.GetInt("FreeJuhang1");
        FreeJuhangvar2 = PlayerPrefs.GetInt("FreeJuhang2");

        if (FreeJuhangvar1 == 1)
        {
            Driverlicense1.SetActive(true);
        }
        if (FreeJuhangvar2 == 1)
        {
            Driverlicense2.SetActive(true);
        }
    }

    void Update()
    {
        // Escape quits only in the Windows standalone player.
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }

        Camdistance = Vector3.Distance(gameObject.transform.position, (ToCamera[i].transform.position));
        // The fade starts at 0.15, before the 0.1 switch, and SWvar keeps it from restarting until
        // CamFade clears it 2 s later.
        if (Camdistance < 0.15 && SWvar == 0)
        {
            FadeShowAni.SetActive(true);
            SWvar = 1;
            Invoke("CamFade", 2f);
  

        }

        if (Camdistance <= 0.1)
        {
            i++;
            // Wraps back to the first viewpoint after the last.
            if (ToCamera.Length == i)
                i = 0;

            Perc = 0;
            currentLerptime = 0;


        }



    }

    void CamFade()
    {
        FadeShowAni.SetActive(false);
        SWvar = 0;
    }

	#endregion // Main methods
	public void startCouR()
    {
        // Acts only when the button shows exactly this label; the restart waits 1.2 s.
        if (ButtonText.text == "选择")
        {
            i = 0;
            Invoke("StartCoInvo", 1.2f);
        }

    }
    void StartCoInvo()
    {
        // Stops the running UpdateMove so two loops never move the transform at once.
        StopAllCoroutines();
        StartCoroutine(UpdateMove());
    }
	#region Coroutines
    IEnumerator UpdateMove()
    {
        // Because the position is lerped from its current value each frame, motion eases out; the
        // loop runs for the whole tour, as Update sets currentLerptime back to 0 at each viewpoint.
        while (currentLerptime <= LerpTime)
        {

            currentLerptime += Time.deltaTime;
            if (currentLerptime >= LerpTime)
            {
                // Once clamped, perc is 1 and the camera snaps onto the viewpoint, which trips the
                // switch in Update.
                currentLerptime = LerpTime;
            }
            // With LerpTime 100, after 2 s perc is 0.02, so each frame covers 2% of the remaining
            // gap.
            float perc = currentLerptime / LerpTime;



            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, ToCamera[i].transform.position, perc);

            float newYAngle = Mathf.LerpAngle(gameObject.transform.eulerAngles.y, ToCamera[i].transform.eulerAngles.y, perc);
            float newXAngle = Mathf.LerpAngle(gameObject.transform.eulerAngles.x, ToCamera[i].transform.eulerAngles.x, perc);
            float newZAngle = Mathf.LerpAngle(gameObject.transform.eulerAngles.z, ToCamera[i].transform.eulerAngles.z, perc);

            gameObject.transform.rotation = Quaternion.Euler(newXAngle, newYAngle, newZAngle);

            yield return null;
        }

    }
	#endregion // Coroutines
}
