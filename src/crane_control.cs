/*
 * Each frame, poses the crane from four UI sliders: bar1's value is added to the base's y angle,
 * and bar2 to bar4 to the x angle of the lower arm, top arm and hand.
 */
using UnityEngine;
using UnityEngine.UI;
public class crane_control : MonoBehaviour
{ //for crane slider status (value an behaviour)

   public GameObject crane_base, lowerarm, toparm, hand;
   public Slider bar1, bar2, bar3, bar4;
   public static bool handvalue;
    void Start()
    {
    }
    void Update()
    {
        crane_base.transform.localRotation=Quaternion.Euler(crane_base.transform.rotation.x,crane_base.transform.rotation.y+bar1.value,crane_base.transform.rotation.z);
        lowerarm.transform.localRotation=Quaternion.Euler(lowerarm.transform.rotation.x+bar2.value,lowerarm.transform.rotation.y,lowerarm.transform.rotation.z);
        toparm.transform.localRotation=Quaternion.Euler(toparm.transform.rotation.x+bar3.value,toparm.transform.rotation.y,toparm.transform.rotation.z);
        hand.transform.localRotation=Quaternion.Euler(hand.transform.rotation.x+bar4.value,hand.transform.rotation.y,hand.transform.rotation.z);
            // handvalue latches true once bar4 reaches -10 or more; nothing here sets it back to
            // false.
            if(bar4.value>=-10)
            {
                handvalue=true;
                
            }
    }
}
