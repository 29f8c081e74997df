using UnityEngine;

public class road_painter : MonoBehaviour
{
    public GameObject lvlcompletepanel;
    public GameObject lvlfailpanel;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Touching "win" completes the level, and touching "water" fails it. Both then nearly stop the
    /// game.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "win") //on complete road open level complete panel
        {
            lvlcompletepanel.SetActive(true);
            //the stop below keeps LevelComplete_fail.OnComplete from advancing the level, so it is done here
            PlayerPrefs.SetInt("level_number", PlayerPrefs.GetInt("level_number") + 1);
            Time.timeScale=0.0001f;
        }
        if(col.gameObject.tag=="water")
        {
            lvlfailpanel.SetActive(true);
            Time.timeScale=0.0001f;
        }
    }
}
