using UnityEngine;

/// <summary>
/// Kept as a single instance through _instance. PlayScreen reads lockbtn and calls InitLockBt
/// through it.
/// </summary>
public class LevelUnlock : MonoBehaviour
{

    public GameObject[] levelbtn;
    public GameObject[] lockbtn;
    public static LevelUnlock _instance;

    void Awake()
    {
        //initialize of object
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    // Use this for initialization
    void Start()
    {
        Debug.Log("level unlock chk value    "+PlayerPrefs.GetInt("level_number"));
        InitLockBt();

    }

    public void InitLockBt()
    {
        Debug.Log("level unlock chk value    "+PlayerPrefs.GetInt("level_number"));
        //Store the level nmber on prefs
        if (PlayerPrefs.GetInt("lockCity") < PlayerPrefs.GetInt("level_number"))
        {
            PlayerPrefs.SetInt("lockCity", PlayerPrefs.GetInt("level_number"));
        }

        //Unlock the reached levels
        for (int i = 0; i < PlayerPrefs.GetInt("lockCity") - 1 && i < lockbtn.Length; i++)
        {
            //Hide the level panel lock item
            lockbtn[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

}
