using UnityEngine;

public class Destroy : MonoBehaviour {

    public float lifetime = 5f;
	// Use this for initialization
	void Start () {
        // Removes this object lifetime seconds after it starts (5 by default).
        Destroy(gameObject, lifetime);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
