/*
 * Removes a fragile tile once the player leaves its trigger, plays the break sound and spawns a
 * debris effect at the tile's position.
 */
using UnityEngine;

public class Fragile : MonoBehaviour {
    public Player player;
    public GameObject destroyParticle;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "player")
        {
            Debug.Log("fragile");
            // Destroy takes effect at the end of the frame, so the Transform can still be read
            // below.
            Destroy(gameObject);
            player.GetComponent<Sound>().playFragile();
            Instantiate(destroyParticle, GetComponent<Transform>().position, Quaternion.Euler(270, 0, 0));
        }
    }
}
