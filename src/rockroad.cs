using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attached to each road segment. Raising the segment shows it as rolled, sprayed or painted.
/// PlayUI.count tallies segments done.
/// </summary>
public class rockroad : MonoBehaviour
{ /*this class for levels 2 to 12 (rolling, water spray and road paint)*/
    public GameObject water;
    public GameObject win3, win7, win11, win4, win8, win12;
    bool raised,water_bool,paint_bool,painted;
    // Use this for initialization
    void Start()
    {
        // The PlayUI statics persist across scenes, so each segment resets them at start.
        raised = false;
        painted=false;
        water_bool = false;
        paint_bool = false;
        PlayUI.ispaint = false;
        PlayUI.iswater = false;
        PlayUI.count = 0;
    }

    // Update is called once per frame
    void Update()
    {
        waterspray();//level 3, 7, 11 water channal
        roadpaint();//level 4, 8, 12 is paint channal
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        { // rocked road 
            if (PlayerPrefs.GetInt("level_number") == 2 ||PlayerPrefs.GetInt("level_number") == 6|| PlayerPrefs.GetInt("level_number") == 10)
            {
                if (!raised)
                {
                    Debug.Log("collider on rocked road");
                    // Each segment is raised only once, by 0.7 for rolling.
                    gameObject.transform.position = new Vector3(transform.position.x, transform.position.y + 0.7f, transform.position.z);
                    raised = true;
                }

            }
        }
        //List for water spray on trigger enter level 3, 7, 11
        if (col.gameObject.tag == "water_tanker")
        {
            if (PlayerPrefs.GetInt("level_number") == 3 || PlayerPrefs.GetInt("level_number") == 7 || PlayerPrefs.GetInt("level_number") == 11)
            {//show water
                if (PlayUI.iswater)
                {//if button on water spray is on count will be increase (level 3 = 33, level 7 = 22, level 11 = 56 is level will be completed)


                    water_bool = true;
                    // count goes up on every entry while spraying is on, so driving back and forth
                    // over a segment adds more than once.
                    PlayUI.count++;
                    print("water ON");
                }

            }

        }
        //List for road paint on trigger enter channel (level 4, 8, 12)
         if (col.gameObject.tag == "road_painter")
        {
            if (PlayerPrefs.GetInt("level_number") == 4 || PlayerPrefs.GetInt("level_number") == 8 || PlayerPrefs.GetInt("level_number") == 12)
            {
                Debug.Log("7777777777");//show road paint
                if (PlayUI.ispaint)
                {//value of count will increase up to (level 4 = 30, level 8 = 35, level 12 = 60 is level will be completed (last loop will be level number)


                    Debug.Log("paint button enter");
                    paint_bool = true;
                    PlayUI.count++;
                }

            }

        }

    }
    void roadpaint()
    {
        if (paint_bool)
        {
            Debug.Log("test value      " + paint_bool.ToString());
            // raised is shared with the rolling and water paths. A segment that has already been
            // raised is not raised again.
            if (!painted && !raised)
            {
                Debug.Log("chk value       " + painted.ToString());
                gameObject.transform.position = new Vector3(transform.position.x, transform.position.y + 0.7f, transform.position.z);
                painted = true;
                raised = true;
                paint_bool = false;

            }
        }
        // Paint checks use ==, so the win object appears only while count exactly equals the
        // target. Extra passes can skip past it.
        if (PlayerPrefs.GetInt("level_number") == 4 && PlayUI.count == 30)
        {
            Debug.Log("lvl4 paint button output");
            win4.SetActive(true);
        }
        if (PlayerPrefs.GetInt("level_number") == 8 && PlayUI.count == 35)
        {
            win8.SetActive(true);
        }
        if (PlayerPrefs.GetInt("level_number") == 12 && PlayUI.count == 60)
        {
            win12.SetActive(true);
        }
    }
    void waterspray()
    {
        if (water_bool && !raised)
        {
            // Water raises a segment by 0.3, less than the 0.7 used for rolling and painting.
            gameObject.transform.position = new Vector3(transform.position.x, transform.position.y + 0.3f, transform.position.z);
            raised = true;
            water_bool = false;
        }
        // Water targets use >=, so going past the target still completes the level.
        if (PlayerPrefs.GetInt("level_number") == 3 && PlayUI.count >= 33)
        {
            win3.SetActive(true);
        }
        if (PlayerPrefs.GetInt("level_number") == 7 && PlayUI.count >= 22)
        {
            win7.SetActive(true);
        }
        if (PlayerPrefs.GetInt("level_number") == 11 && PlayUI.count >= 56)
        {
            win11.SetActive(true);
        }
    }
}
