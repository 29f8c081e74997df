/*
 * On levels 2, 6 and 10, deactivates each active object tagged "stone" that enters this object's
 * trigger, so rolling over a stone removes it.
 */
using UnityEngine;

public class Roller_script : MonoBehaviour
{

    void Start()
    {
        
    }
    void Update()
    {
        
    }
     void OnTriggerEnter(Collider col)
     {
         if(PlayerPrefs.GetInt("level_number")==2 ||PlayerPrefs.GetInt("level_number")==6|| PlayerPrefs.GetInt("level_number")==10)
         {
               if(col.gameObject.tag=="stone"&&col.gameObject.activeInHierarchy)//disable the stone on level 2 6 and 10
             {
                 col.gameObject.SetActive(false);
                   Debug.Log("ahsdfhkljsdfhalk");
             }
         }
     }
}
