using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PlayScreen : MonoBehaviour
{
    public GameObject playpanel, levelpanel, loadingpanel,soundon,soundoff,img;
    public Text CashText;
    int number;
    void Start()
    {
        // The game scene may have left the time scale almost at zero (pause, fail, complete).
        Time.timeScale = 1f;
        //after level completed it will ducide which panel should show
        if (PlayUI.Isnextbutton)
        {
            playpanel.SetActive(false);
            levelpanel.SetActive(true);
        }
    }
  /// <summary>
  /// Sets the "DIS" flag and hides img.
  /// </summary>
  public void disoff()
  {
      PlayerPrefs.SetInt("DIS",1);
      img.SetActive(false);
  }
  public void dison()
  {
      img.SetActive(true);
  }
  public void policy()
  {
      Application.OpenURL("https://privacy.example/privacy-policy.html");
  }
    void Update()
    {
        CashText.text = "" + PlayerPrefs.GetInt("cash");
    }
    /// <summary>
    /// Each press toggles between muted and unmuted. number cycles 1, 2, then back to 0. The state
    /// is held in memory only.
    /// </summary>
    public void OnSound()
    {
        number++;
        if (number == 1)
        {
            AudioListener.volume = 0;
            soundon.SetActive(false);
            soundoff.SetActive(true);
        }
        if (number == 2)
        {
            AudioListener.volume = 1;
            soundon.SetActive(true);
            soundoff.SetActive(false);
            number = 0;

        }
    }
    public void OnPlay() //to open level panel
    {
        ADManager._instance.ShowInsertjg(1.2f);
        playpanel.SetActive(false);
        levelpanel.SetActive(true);
    }
    public void OnBack()//to opne menu panel
    {
        playpanel.SetActive(true);
        levelpanel.SetActive(false);
    }
    
     public void levelselection(int level)
     {
         //level intiation according to number
         Debug.Log("level active   "+PlayerPrefs.GetInt("level_number"));
         // Level 1 is always open. Any other level's lock button is lockbtn[level - 2], so level must
         // be in the range 1 to lockbtn.Length + 1.
         if(level==1)
         {
             PlayerPrefs.SetInt("level_number", level);
             loadingpanel.SetActive(true);
             StartCoroutine("loading");
         }else{
              if (LevelUnlock._instance.lockbtn[level - 2].activeSelf)
          {
              ADManager._instance.androidToast("观看完整视频可获得奖励");
              // The level opens only through the ad callback. It is unlocked, but not loaded at
              // once.
              ADManager._instance.showVideo(()=>{Levellock(level);}, null);
             
          }
          else
          {
              PlayerPrefs.SetInt("level_number", level); //number should be set as according to level
        loadingpanel.SetActive(true);
        StartCoroutine("loading");
          }
         }
         
     }
     /// <summary>
     /// Sets level_number to level and reruns InitLockBt. Every level below it is also unlocked,
     /// because lockCity is raised to it.
     /// </summary>
     public void Levellock(int level)
     {
         Debug.Log(level);
         PlayerPrefs.SetInt("level_number",level);
         LevelUnlock._instance.InitLockBt();
     }
    /// <summary>
    /// The 3 second wait keeps the loading panel on screen before the scene switches.
    /// </summary>
    IEnumerator loading()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("GamePlay");
    }

    public void OnRate() //open app rating url
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
    public void moregames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Games&hl=en");
    }
}
