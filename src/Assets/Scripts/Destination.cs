/*
 * Marks the level's exit. When the player enters it, the level completes only if no object tagged
 * diamond is left under the same parent. Completion turns the light on, spawns the win effect and
 * plays a sound; otherwise a toast asks for the remaining diamonds. Leaving with any collider
 * turns the light off.
 */
using System.Collections.Generic;
using UnityEngine;

public class Destination : MonoBehaviour {

    public Player player;
    public Texture lightOn;
    public Texture lightOff;
    public GameObject winParticle;

    public List<Vector3> diamonds = new List<Vector3>();

	// Use this for initialization
	void Start () {
        player.setIsLevelCompleted(false);
    }
	
	// Update is called once per frame
	void Update () {

	}

    void OnTriggerEnter(Collider c)
    {
        if (c.transform.tag == "player")
        {
            if (checkIfLevelCompleted())
            {
                player.setIsLevelCompleted(true);
                Debug.Log("Level Completed");
                turnLightOnOff(true);
                Instantiate(winParticle, GetComponent<Transform>().position, Quaternion.Euler(270, 0, 0));

                player.GetComponent<Sound>().playLevelCompleteSound();
            }
            else
            {
                Debug.Log("Collect all diamonds first.");
                GetComponent<ToastMessageShower>().showToastOnUiThread("Collect all diamonds first.");
            }
            
        }
    }

    void OnTriggerExit(Collider other)
    {
        turnLightOnOff(false);
    }

    void turnLightOnOff(bool isOn)
    {
        if (isOn){
            GetComponent<Renderer>().material.mainTexture = lightOn;
        }
        else
        {
            GetComponent<Renderer>().material.mainTexture = lightOff;
        }
    }

    private bool checkIfLevelCompleted()
    {
        // Diamonds are found by scanning this object's siblings, so the level counts as complete
        // once none tagged diamond remain.
        foreach (Transform t in GetComponent<Transform>().parent)
        {
            if(t.tag == "diamond")
            {
                return false;
            }
        }
        return true;
    }
}
