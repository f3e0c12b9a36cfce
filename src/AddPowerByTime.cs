/*
 * Each frame while GameBean.isPowerDate is set, advances the shared timer with
 * GameBean.updataPowerTimer and shows GameBean.getPowerTime. Otherwise it hides both the text and
 * its backing image.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddPowerByTime : MonoBehaviour
{
    public Text timeShow;
    public Image back;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (GameBean.isPowerDate)
        {
            back.gameObject.SetActive(true);
            timeShow.gameObject.SetActive(true);
            GameBean.updataPowerTimer();
            timeShow.text = GameBean.getPowerTime();
        }
        else
        {
            back.gameObject.SetActive(false);
            timeShow.gameObject.SetActive(false);
        }
	}
}
