/*
 * Runs one session of the GamePlay scene: on start it reads the saved level_number, activates that
 * level's objects and vehicles, credits its cash, shows the instruction panel and starts a
 * 300-second countdown. The other public methods are button handlers for pausing, resuming,
 * replaying, leaving and the paint, spray and camera toggles. Freezing sets Time.timeScale to
 * 0.0001, and the resume paths set it back to 1. rockroad reads and resets ispaint, iswater and
 * count, and PlayScreen reads Isnextbutton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PlayUI : MonoBehaviour
{ //playui this class will use in the gameplay(all play bttonclick event will written here)

    public GameObject[] levels; //numbers of levels
    public GameObject levelfail, levelpause, playpanel, instructionpanel, instructionpanel1, paint, water, water_pipe, water_cube, waterspary, Truck, crane, roller, water_tanker, road_painter, left_painter, right_painter, cube,rock_bndl, rcc_camera, camera,ERcc_camera;
    /// <summary>
    /// rockroad counts a road contact only while the matching flag is true. Isnextbutton makes
    /// PlayScreen.Start open the level panel instead of the play panel.
    /// </summary>
    public static bool ispaint, Isnextbutton,iswater;
    public Text message, Timetext;

    /// <summary>
    /// Segments painted or sprayed this level; rockroad raises it, compares it with each level's
    /// target and resets it in its Start.
    /// </summary>
    public static int count;
     public static bool IsSplashShow;
    int cam,num,time;
    /// <summary>
    /// m_Islevel1 marks levels 1, 5 and 9 so that closing the first tip opens a second one;
    /// m_WasPlaypanelHidden keeps the play panel's state from before a pause.
    /// </summary>
    bool m_Islevel1, m_WasPlaypanelHidden;
    void Start()
    {
        // execute the instance of Level() method which is used to set the current  level prefab
        Debug.Log("ajfhdlkajhdfkj     "+PlayerPrefs.GetInt("level_number"));
        // Time.timeScale is global and survives scene loads, so a session that ended frozen at
        // 0.0001 would otherwise start frozen.
        Time.timeScale = 1f;
        Isnextbutton = false;
        Level();
    }

        // Update is called once per frame
    void Update()
    {
       
    }
    public void OnPause() //state of level will be pause
    {
        levelpause.SetActive(true); //enable pause panel
      
        // Recorded so OnResume does not reveal a play panel that was already hidden before the
        // pause.
        if(!playpanel.activeInHierarchy)
        {
            m_WasPlaypanelHidden=true;
        }else{
            m_WasPlaypanelHidden=false;
        }
          playpanel.SetActive(false); //disable play panel
          // Started by name so OnResume can cancel it with StopCoroutine("Pause"); resuming within
          // 1.5 scaled seconds keeps the freeze from happening.
          StartCoroutine("Pause");
    }
    public IEnumerator Pause()
    {
          ADManager._instance.ShowInsertjg(1.3f);
        yield return new WaitForSeconds(1.5f);
        // 0.0001 nearly stops the game: a one-second WaitForSeconds then lasts about 10,000 real
        // seconds, so TimeLeft stalls too.
        Time.timeScale = 0.0001f;
    }
    public void OnResume() //resume the game to its default state
    {
        if(!m_WasPlaypanelHidden)
        {
             playpanel.SetActive(true);
        }
      
        levelpause.SetActive(false);
        StopCoroutine("Pause");
        Time.timeScale = 1;
    }
    public void OnReplay() //replay the level from first to last
    {
        ERcc_camera.SetActive(true);
        // level_number is unchanged, so Level() in the reloaded scene restarts the same level and
        // credits its cash again.
        SceneManager.LoadScene("GamePlay");
        IsSplashShow=false;
    }
    public void OnLEvelCompleteReplay()
    {
        // Completion has already advanced level_number (in LevelComplete_fail.OnComplete or
        // road_painter), so it is stepped back first. Example: finishing level 3 stores 4; this
        // sets 3 and level 3 restarts.
        PlayerPrefs.SetInt("level_number",PlayerPrefs.GetInt("level_number")-1);
        SceneManager.LoadScene("GamePlay");
    }
    public void OnHome()//go to the home screen
    {
        SceneManager.LoadScene("MainMenu");
    }
    public void OnNextLevel() //when one level is completed it will show the next level
    {
        SceneManager.LoadScene("MainMenu");
        // LoadScene takes effect at the end of the frame, so the flag is already true when
        // PlayScreen.Start reads it.
        Isnextbutton = true;
        IsSplashShow=false;
    }

    public void OnRateUs()
    {

    }

    public void OnPaint()
    {
        num++;//button state change on each click
        // num is also onwater's counter. The first click starts both painters and sets ispaint;
        // the second stops them and resets num to 0.
        if (num == 1)
        {
            left_painter.GetComponent<Animator>().SetBool("start", true);//Paint the done on ground(paint the city road after completed)
            right_painter.GetComponent<Animator>().SetBool("start", true);
            ispaint = true;
            Debug.Log("number value   " + num);
        }
        if (num == 2)
        {
            left_painter.GetComponent<Animator>().SetBool("start", false);////stop the paiter when the click another time
            right_painter.GetComponent<Animator>().SetBool("start", false);
            ispaint = false;
            num = 0;
            Debug.Log("number value    " + num);

        }
    }

       //change camera view on paly button event its cahnge the camera state
    public void OnCahngeCamera()
    {
        cam++;
        // Alternates between camera and rcc_camera, resetting cam to 0 on every second click.
        if (cam == 1)
        {
            rcc_camera.SetActive(false);
            camera.SetActive(true);
        }
        if (cam == 2)
        {
            rcc_camera.SetActive(true);
            camera.SetActive(false);
            cam = 0;
        }
    }
    //enable the water spary panel on playbutton click 
    public void onwater() //on and off the watter spray
    {
            num++;
        // Same two-click cycle on num as OnPaint: it shows the spray and sets iswater, then undoes
        // both.
        if (num == 1)
        {
            waterspary.SetActive(true);
            iswater=true;
        }
        if (num == 2)
        {
            waterspary.SetActive(false);
            iswater=false;
            num=0;
        }
    }
    //On closing the tips box game state will back to the last state
    public void OnCloseTip()
    {
        Time.timeScale=1;
        instructionpanel.SetActive(false);
        instructionpanel1.SetActive(false);
        // Clearing the flag before the second tip means that tip shows only once, and closing it
        // simply resumes play.
        if(m_Islevel1)
            {
                m_Islevel1=false;
                StartCoroutine(Level1Tip());
            }
    }
    public IEnumerator Level1Tip()
    {
        message.text="操控铲车将沙石铲入拖车内，并送到城市中的相应地点";
        instructionpanel.SetActive(true);
        // The freeze takes effect one frame after the panel appears.
        yield return null;
        Time.timeScale=0.0001f;
    }
    //set level as after level comletion level number should change

    private void Level()
    {
       
        ADManager._instance.ShowInsertjg(1.2f);
        // Each branch credits the level's budget to cash, activates levels[n - 1] with its
        // vehicles, shows the instruction panel and starts TimeLeft from 300. Levels 1, 5 and 9
        // use the truck and crane, 2, 6 and 10 the roller, 3, 7 and 11 the water tanker, and 4, 8
        // and 12 the road painter. A level_number outside 1 to 12 matches no branch, so no level
        // appears and no timer runs.
        if (PlayerPrefs.GetInt("level_number") == 1)
        {
            PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+50);
            levels[0].SetActive(true);
            Truck.SetActive(true);
            crane.SetActive(true);
            cube.SetActive(true);
            rock_bndl.SetActive(true);
            instructionpanel.SetActive(true);
            message.text="装载你的卡车与砾石，并把它卸下在提示的地方。合同预算= 50元";
            m_Islevel1=true;
            time = 300;
            StartCoroutine("TimeLeft");
        }
         if (PlayerPrefs.GetInt("level_number") == 2)
        {
            PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+40);
            levels[1].SetActive(true);
            roller.SetActive(true);
            instructionpanel.SetActive(true);
            message.text="驾驶你的压路机到损坏的地方并按压所有的碎石。合同预算= 40元";
           time = 300;
            StartCoroutine("TimeLeft");
        }
          if (PlayerPrefs.GetInt("level_number") == 3)
        {
            PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+60);
            levels[2].SetActive(true);
            water_tanker.SetActive(true);
            water_cube.SetActive(true);
            water_pipe.SetActive(true);
            instructionpanel.SetActive(true);
            message.text="到达目的地，把你的水箱装满。合同预算= 60元";
             time = 300;
            StartCoroutine("TimeLeft");
        }
          if (PlayerPrefs.GetInt("level_number") == 4)
        {
            PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+60);
            levels[3].SetActive(true);
            road_painter.SetActive(true);
            // Of the painting levels, only level 4 activates the paint object here.
            paint.SetActive(true);
            instructionpanel.SetActive(true);
            message.text="驾驶你的车到施工区域上。合同预算= 60元";
            time = 300;
            StartCoroutine("TimeLeft");
        }
         if (PlayerPrefs.GetInt("level_number") == 5)
        {
            PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+70);
            levels[4].SetActive(true);
            Truck.SetActive(true);
            crane.SetActive(true);
            cube.SetActive(true);
            rock_bndl.SetActive(true);
            instructionpanel.SetActive(true);
            message.text="装载你的卡车与砾石，并把它丢在损坏的地方。合同预算= 70元";
            m_Islevel1=true;
            time = 300;
            StartCoroutine("TimeLeft");
        }
          if (PlayerPrefs.GetInt("level_number") == 6)
        {
            PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+40);
            levels[5].SetActive(true);
            roller.SetActive(true);
            instructionpanel.SetActive(true);
            message.text="驾驶你的压路机到损坏的地方并按压所有的碎石。合同预算= 40元";
             time = 300;
            StartCoroutine("TimeLeft");
        }
          if (PlayerPrefs.GetInt("level_number") == 7)
        {
            PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+50);
            levels[6].SetActive(true);
            water_tanker.SetActive(true);
            water_cube.SetActive(true);
            water_pipe.SetActive(true);
            instructionpanel.SetActive(true);
            message.text="到达目的地，把你的水箱装满。合同预算= 50元";
             time = 300;
            StartCoroutine("TimeLeft");
        }
         if (PlayerPrefs.GetInt("level_number") == 8)
        {
            PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+40);
            levels[7].SetActive(true);
            road_painter.SetActive(true);
            instructionpanel.SetActive(true);
            message.text="驾驶你的道路油漆工到施工区域并铺上地毯。合同预算= 40元";
            time = 300;
            StartCoroutine("TimeLeft");
        }
         if (PlayerPrefs.GetInt("level_number") == 9)
        {
            PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+50);
            levels[8].SetActive(true);
            Truck.SetActive(true);
            crane.SetActive(true);
            cube.SetActive(true);
            rock_bndl.SetActive(true);
            instructionpanel.SetActive(true);
            message.text="装载你的卡车与砾石，并把它丢在损坏的地方。合同预算= 50元";
            m_Islevel1=true;
            time = 300;
            StartCoroutine("TimeLeft");
        }
         if (PlayerPrefs.GetInt("level_number") == 10)
        {
            PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+60);
            levels[9].SetActive(true);
            roller.SetActive(true);
            instructionpanel.SetActive(true);
            message.text="驾驶你的压路机到损坏的地方并按压所有的碎石。合同预算= 60元";
            time = 300;
            StartCoroutine("TimeLeft");
        }
         if (PlayerPrefs.GetInt("level_number") == 11)
        {
            PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+60);
            levels[10].SetActive(true);
            water_tanker.SetActive(true);
            water_cube.SetActive(true);
            water_pipe.SetActive(true);
            instructionpanel.SetActive(true);
            message.text="到达目的地，把你的水箱装满。合同预算= 60元";
            time = 300;
            StartCoroutine("TimeLeft");
        }
         if (PlayerPrefs.GetInt("level_number") == 12)
        {
            PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+60);
            levels[11].SetActive(true);
            road_painter.SetActive(true);
            instructionpanel.SetActive(true);
            message.text="驾驶你的道路油漆工到施工区域并铺上地毯。合同预算= 60元";
             time = 300;
            StartCoroutine("TimeLeft");
        }

    }
     /// <summary>
     /// Started by name so LevelComplete_fail can stop it with StopCoroutine("TimeLeft") on a win.
     /// Example: from 300 the text reads 299 after one scaled second and reaches 0 after 300
     /// seconds, five minutes at normal speed.
     /// </summary>
     IEnumerator TimeLeft()
    {
        while(true)
        {
            yield return new WaitForSeconds(1f);
            time-- ;
            Timetext.text=time.ToString();
            if(time==0)
            {
                // At 0 the sound is muted, the fail panel is shown and the game is frozen 1.3
                // scaled seconds later.
                ADManager._instance.ShowInsertjg(1.2f);
                 AudioListener.volume=0;
                     levelfail.SetActive(true);
              yield return new WaitForSeconds(1.3f);
                Time.timeScale = 0.0001f;
            }
        }
        
    }
}
