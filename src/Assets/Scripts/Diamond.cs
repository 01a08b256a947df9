using UnityEngine;

public class Diamond : MonoBehaviour {

    public Player player;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "player")
        {
            // Destroy takes effect at the end of the frame, so the lines below still run.
            Destroy(gameObject);
            player.GetComponent<Sound>().playDiamond();
            Debug.Log("diamond");
        }
    }
}
