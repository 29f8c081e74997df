using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attached to the player vehicle. Reacts to "win" and "instruction" triggers and drives the finish
/// sequence.
/// </summary>
public class LevelComplete_fail : MonoBehaviour
{//level complete windows

    public GameObject lvlcomplete, lvlfail, OnCompleteimg, OnFailimg, camera,instructionpanel,paint;
    public Text message;
    public bool IsComplete;
   
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    { 
    }
    void OnTriggerEnter(Collider col)
    {
         // IsComplete stops a second "win" contact from starting OnComplete again, which would
         // advance level_number twice.
         if(col.gameObject.tag=="win"&&!IsComplete)
         {
             //show on complete panel
             GetComponent<Rigidbody>().isKinematic=true;
             camera.SetActive(true);
             OnCompleteimg.SetActive(true);
             camera.GetComponent<Animator>().SetBool("camera_anim",true);
             StartCoroutine("OnComplete");
             //the countdown stops, so it cannot fail the finished level
             FindObjectOfType<PlayUI>().StopCoroutine("TimeLeft");
             IsComplete=true;
         }

             //show the paint instruction on the road painting levels
         if(PlayerPrefs.GetInt("level_number")==4||PlayerPrefs.GetInt("level_number")==8||PlayerPrefs.GetInt("level_number")==12)
         {
             if(col.gameObject.tag=="instruction")
             {
                 instructionpanel.SetActive(true);
                 paint.SetActive(true);
                 message.text="Press The Paint Button and Paint the newely Constructed Road";
                 StartCoroutine("showmessage");
             }
         }
    }
    //enable level complete panel
    IEnumerator OnComplete()
    {
        yield return new WaitForSeconds(8f);
        // Advancing level_number is what unlocks the next mission. LevelUnlock raises lockCity to
        // match when the menu loads.
        PlayerPrefs.SetInt ("level_number", PlayerPrefs.GetInt ("level_number") + 1);
		Debug.Log("level number unlock    "+PlayerPrefs.GetInt ("level_number"));
       
        camera.GetComponent<Animator>().SetBool("camera_anim",false);
        
        gameObject.GetComponent<Rigidbody>().isKinematic=false;
        lvlcomplete.SetActive(true);
        ADManager._instance.ShowInsertjg(1.2f);
        // The wait of 1.3 seconds is a little longer than the 1.2 passed to the ad call, so the
        // game is still running while it fires.
        yield return new WaitForSeconds(1.3f);
		// The game is nearly stopped rather than fully stopped, so coroutines that use
		// WaitForSeconds still advance very slowly.
		Time.timeScale=0.0001f;
    }
     //hide the instruction message after a few seconds
    IEnumerator showmessage()
    {
        yield return new WaitForSeconds(3f);
        instructionpanel.SetActive(false);
    } 

}
