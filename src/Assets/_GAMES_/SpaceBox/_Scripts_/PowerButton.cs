/*
 * Toggles an obstacle open or closed each time the player enters this button's trigger, swaps the
 * button's light texture, and plays a sound through the player's Sound component.
 */
using UnityEngine;

public class PowerButton : MonoBehaviour
{
    public bool isOn;
    public Obstacle obstacle;
    public Player player;
    public Texture lightOn;
    public Texture lightOff;

    // Use this for initialization
    void Start()
    {
        // Only a starting on state is applied; a button that starts off leaves the obstacle and
        // texture as the scene set them.
        if (isOn)
        {
            obstacle.OpenObstacle();
            turnLightOnOff(isOn);
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "player")
        {
            isOn = !isOn;
            if (isOn)
            {
                obstacle.OpenObstacle();

            }
            else
            {
                obstacle.CloseObstacle();

            }
            turnLightOnOff(isOn);
            player.GetComponent<Sound>().playButtonAndBlock();
        }
    }

    public bool getIsOn()
    {
        return isOn;
    }

    void turnLightOnOff(bool isOn)
    {
        if (isOn)
        {
            GetComponent<Renderer>().material.mainTexture = lightOn;
        }
        else
        {
            GetComponent<Renderer>().material.mainTexture = lightOff;
        }
    }
}
