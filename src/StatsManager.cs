/*
 * Tracks the player's kills, tokens and health, shows them on the HUD and ends the run. A
 * 15-minute countdown runs every frame; reaching zero shows the win screen. HP reaching zero
 * without godMode shows the loss screen. Either ending disables movement and look, then loads
 * scene 0 after three seconds. Missing health returns at one point per 5 seconds, and two blood
 * overlays grow more opaque as HP falls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StatsManager : MonoBehaviour
{
    public float Kills;

    public float HP = 6;
    public float MaxHP;

    public int tokens;

    public TextMeshProUGUI Points;
    public TextMeshProUGUI Tokens;
    public TextMeshProUGUI Timer;

    public Image BloodImage;
    public Image BloodImage1;

    public Image LossScreen;
    public Image WinScreen;

    public bool IFrames;
    public bool godMode;

    public float WinStateTimer;

    public float HPtimer;

    void Awake()
    {
        if(GetComponent<Inputs>().InMenu == false)
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }
        
        IFrames = false;

        // MaxHP copies the starting HP from the inspector; HPBuff later overwrites it to raise the
        // cap.
        MaxHP = HP;


        WinStateTimer = 15 * 60;
    }
 
    // Update is called once per frame
    void Update()
    {
        Points.text = "Points - " + Kills.ToString();
        Tokens.text = "Tokens - " + tokens.ToString();
        Timer.text = "Time Remaining \n" + Mathf.FloorToInt(WinStateTimer / 60).ToString() + ":" + Mathf.FloorToInt(WinStateTimer % 60).ToString("00");

        WinStateTimer -= Time.deltaTime;

        if(HP <= 0 && godMode == false)
        {
            LossScreen.gameObject.SetActive(true);
            GetComponent<Movement>().enabled = false;
            GetComponent<CameraRotation>().enabled = false;
            LossScreen.color = new Color(255f, 6f, 6f, 0 + Time.deltaTime * 5);
            StartCoroutine(DelayDeath());
        }

        // With MaxHP 6 and HP 3 this overlay's alpha is 0.5; the second overlay's alpha peaks at
        // 0.25 when HP is zero.
        BloodImage.color = new Color(1, 1, 1, 1 - (HP / MaxHP));

        BloodImage1.color = new Color(50, 0, 0, 0.25f - ((HP / MaxHP) * 0.25f));

        if (WinStateTimer <= 0)
        {
            WinStateTimer = 0;
            WinScreen.gameObject.SetActive(true);
            GetComponent<Movement>().enabled = false;
            GetComponent<CameraRotation>().enabled = false;
            StartCoroutine(DelayDeath());
        }

        if(HP < MaxHP)
        {
            HPtimer += Time.deltaTime;
        }

        if(HPtimer >= 5 && HP < MaxHP)
        {
            HPtimer = 0;
            HP += 1;
        }

    }

    IEnumerator DelayDeath()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(0);
    }


    public void playerHit()
    {

        HP -= 1;
    }

    IEnumerator IF()
    {
        HP -= 1;
        yield return new WaitForSeconds(1);
        IFrames = false;
    }


}
