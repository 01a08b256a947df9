/*
 * Moves the player between this teleporter and teleporterDestination. When a "player"-tagged
 * collider enters, the player's offset from this teleporter is kept and checked for obstacles at
 * the same offset from the destination. If that spot is clear, the player shrinks and slides into
 * this teleporter's centre. Update waits for the arrival, then calls letPlayerComeOut on the
 * destination, which snaps the player there and slides it out by the same offset. On exit the
 * scale is restored and hasJustComeOut blocks the destination's trigger until the player leaves
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Teleporter : MonoBehaviour {

	public GameObject distanceMeasurer1;
	public GameObject distanceMeasurer2;
	private bool isMoving;

	private bool isComingOut;
	public Teleporter teleporterDestination;
	private Vector3 playerPoint2;

	public Player player;

	private float distance=1.0f;
	private float halfRadiusMultiple=0.25f;
	private float scale=0.7f;
	private float unitScale=1.0f;
	private float dX;
	private float dY;
	private float dZ;
	public float moveSpeed=2.0f;

	private bool hasJustComeOut;

	// Use this for initialization
	void Start () {
		// The x-gap between the two marker objects serves as the grid unit for the obstacle scan
		// radius.
		distance = Mathf.Abs (distanceMeasurer1.transform.position.x - distanceMeasurer2.transform.position.x);
	}
	
	// Update is called once per frame
	void Update () {

		if (isMoving) {
			if (isComingOut) {


				// Counts as arrived within 0.01 units of the exit point.
				if (isNearToLocation (player.GetComponent<Rigidbody> ().transform.position, playerPoint2)) {
					StartCoroutine (waitSometimeAndRestoreScaleOfPlayer ());
					isMoving = false;
					isComingOut = false;
					// Stops OnTriggerEnter on this exit teleporter from sending the player
					// straight back; OnTriggerExit clears it.
					hasJustComeOut = true;
					Debug.Log ("teleporter exit");
				}


			} else {
				// Needs an exact position match with this teleporter's centre before handing over.
				if (player.GetComponent<Rigidbody> ().transform.position == GetComponent<Rigidbody> ().transform.position) {
					isMoving = false;
					// Passes on the entry offset so the destination places the exit point.
					teleporterDestination.letPlayerComeOut (dX, dY, dZ);
				}
			}

		
		}
	}

	private bool isNearToLocation(Vector3 current,Vector3 target){
		if (Vector3.Magnitude (current - target) < 0.01f) {

			return true;
		}
		return false;	
	}

	/// <summary>
	/// Restores scale 1 only after two end-of-frame waits.
	/// </summary>
	IEnumerator waitSometimeAndRestoreScaleOfPlayer(){

		yield return new WaitForEndOfFrame ();
		
		yield return new WaitForEndOfFrame ();

		player.GetComponent<Transform> ().localScale = new Vector3 (unitScale,unitScale,unitScale);
	}

	void OnTriggerEnter(Collider other){
		// Ignores entries while a transfer is running or right after this teleporter was used as
		// an exit.
		if (other.transform.tag == "player" && !isMoving && !hasJustComeOut) {
			Debug.Log ("teleporter enter");

			// The player is only pulled in when the destination spot is clear; otherwise nothing
			// happens.
			if (SetPlayerPositions(other.transform.position)) {
				isMoving = true;
				player.GetComponent<Transform> ().localScale = new Vector3 (scale,scale,scale);
				isComingOut = false;
				player.movePlayerSlowly (GetComponent<Rigidbody> ().transform.position);
				player.GetComponent<Sound> ().playTeleporter ();
			}
		}
	}
	void OnTriggerExit(Collider other){
		if (other.transform.tag == "player") {
			hasJustComeOut = false;
		}
	}

	/// <summary>
	/// Runs on the destination; setting its own isMoving and isComingOut lets its Update watch for
	/// arrival at the exit point.
	/// </summary>
	public void letPlayerComeOut(float dX,float dY,float dZ){
		isMoving = true;
		isComingOut = true;
		Vector3 teleporterPosition = GetComponent<Rigidbody>().transform.position;
		player.GetComponent<Rigidbody>().transform.position = teleporterPosition;
		// Example: with the destination at (5,0,2) and an entry offset of (1,0,0), the exit point
		// is (6,0,2).
		playerPoint2 = new Vector3(teleporterPosition.x+dX,teleporterPosition.y+dY,teleporterPosition.z+dZ);
		player.GetComponent<Transform> ().localScale = new Vector3 (scale,scale,scale);
		player.movePlayerSlowly (playerPoint2);
	}

	private bool SetPlayerPositions(Vector3 pos){
		Vector3 teleporterPosition = GetComponent<Rigidbody>().transform.position;
		Vector3 destinationPosition = teleporterDestination.transform.position;
		dX = pos.x - teleporterPosition.x;
		dY = pos.y - teleporterPosition.y;
		dZ = pos.z - teleporterPosition.z;
		// Kept here only for the obstacle check; the destination computes its own exit point from
		// the offsets.
		playerPoint2 = new Vector3(destinationPosition.x+dX,destinationPosition.y+dY,destinationPosition.z+dZ);
		if (isWallAtLocation (playerPoint2)) {
			return false;
		}

		return true;
	}
	private bool isWallAtLocation(Vector3 destination){
		// With markers 1 unit apart, the radius is 0.25.
		float scanRadius = (halfRadiusMultiple * distance);
		Collider[] hitColliders = Physics.OverlapSphere(destination, scanRadius);
		int i = 0;
		int noOfWall = 0;
		while (i < hitColliders.Length) {
			// The player and diamonds don't count; any other overlapping collider counts as a
			// wall.
			if (hitColliders [i].transform.tag == "player" || hitColliders [i].transform.tag == "diamond") {

			} else {
				noOfWall++;
			}
			i++;
		}
		if (noOfWall > 0) {
			return true;
		}
		return false;
	}
}
