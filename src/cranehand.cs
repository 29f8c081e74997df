/*
 * Runs the loading phase of levels 1, 5 and 9: touching a rock puts a stone in the crane hand, and
 * touching the trolly while holding one drops it into the load. holding_stone and drop_count carry
 * this state between trigger events. After the fifth drop, start_truck hands control to the
 * vehicle: it swaps cameras and sliders, shows a tip and freezes the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class cranehand : MonoBehaviour
{//for crane characterstics

    public GameObject hand_stone,stone1,stone2,stone3,stone4,stone5,stone6,stone7,stone8,Player,camera,Rcc_camera; 
    public GameObject crane_slider1,crane_slider2,crane_slider3,crane_slider4,trolly_slider;
    public GameObject playpanel,s1,s2,s3,s4,s5;
    public GameObject TipsBox;
     public Text message;
    bool holding_stone;
    int drop_count;
    void Start()
    {
        // Resets the time scale, which a previous session may have left at 0.0001.
        Time.timeScale=1;
        holding_stone=false;
    }
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider col)
    {
        if(PlayerPrefs.GetInt("level_number")==1 || PlayerPrefs.GetInt("level_number")==5|| PlayerPrefs.GetInt("level_number")==9)
        {
        if(col.gameObject.tag=="crane_rock")
        {
            Debug.Log("hand collide with rock");
            hand_stone.SetActive(true);
            // A "trolly" contact counts only after a rock has been picked up.
            holding_stone=true;
            Debug.Log("test value on trigger enter");
        }
        if(col.gameObject.tag=="trolly"&&holding_stone)
        {
            Debug.Log("trolllllyyyyyy");
              // s1 to s5 show the load filling up. After the fifth drop the truck phase starts.
              drop_count++;
            // Each drop shows the next load marker; drops 2 to 5 also hide stone1 to stone4, one
            // each, while the first drop hides none.
            if(drop_count==1)
            {
                hand_stone.SetActive(false);
                s1.SetActive(true);
                holding_stone=false;
            }
            if(drop_count==2)
            {
                hand_stone.SetActive(false);
                s2.SetActive(true);
                stone1.SetActive(false);
                holding_stone=false;
            }
            if(drop_count==3)
            {
               hand_stone.SetActive(false);
               s3.SetActive(true);
               stone2.SetActive(false);
               holding_stone=false;
            }
            if(drop_count==4)
            {
               hand_stone.SetActive(false);
               s4.SetActive(true);
               stone3.SetActive(false);
               holding_stone=false;
            }
            if(drop_count==5)
            {
               hand_stone.SetActive(false);
               s5.SetActive(true);
               stone4.SetActive(false);
               holding_stone=false;
               Debug.Log("ajkdk adjfklf          ..........");
              // Further drops push drop_count past 5 and match no branch.
              StartCoroutine("start_truck");
            }
        }
         }

    }
     /// <summary>
     /// Started by name after the fifth drop; its 2-second wait uses scaled time.
     /// </summary>
     IEnumerator start_truck()//enable the rcc_camera on level completion (level 1, 5, 9)
    {
        Debug.Log("ajdfkjalksdfjajfdkhasdkfja");
        yield return new WaitForSeconds(2f);
        // Releases the vehicle so physics moves it again, then moves the view to Rcc_camera and
        // swaps the crane sliders for trolly_slider.
        Player.GetComponent<Rigidbody>().isKinematic=false;
        Rcc_camera.SetActive(true);
        camera.SetActive(false);
        playpanel.SetActive(true);
        crane_slider1.SetActive(false);
        crane_slider2.SetActive(false);
        crane_slider3.SetActive(false);
        crane_slider4.SetActive(false);
        trolly_slider.SetActive(true);
        TipsBox.SetActive(true);
        message.text="通过大桥运送到城市中";
        ADManager._instance.ShowInsertjg(1.2f);
        yield return new WaitForSeconds(1.3f);
        // Leaves the game near-frozen behind the tip box.
        Time.timeScale=0.0001f;
    }
}
