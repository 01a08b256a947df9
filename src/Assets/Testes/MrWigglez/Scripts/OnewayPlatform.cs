/*
 * Carries the player from point1 to point2 once, with no return leg. A player entering the trigger
 * starts a coroutine that runs at end of frame. It hands the player a destination that sits the
 * same way from point2 as the player sits from point1, and only then lets Update step the platform
 * toward point2. A repeating timer blinks the platform texture and plays a sound while isMoving is
 * set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnewayPlatform : MonoBehaviour {

    private bool isMoving;

    private bool isAtPoint1 = true;

    public GameObject point1;
    public GameObject point2;

    public float moveSpeed = 5.0f;

    private Vector3 playerPoint2;

    public Player player;

    public Texture lightOn;
    public Texture lightOff;

    private bool isLightOn;

    private float lightInterval = 0.2f;

    void Start() {
        setRotation();

        // Fires immediately and then every lightInterval seconds while the component is active.
        InvokeRepeating("turnLightOnOff", 0, lightInterval);
    }

    void Update() {

        if (isMoving) {
            // Only the point1-to-point2 leg exists; on reaching point2 both flags go false and
            // nothing moves the platform again.
            if (isAtPoint1) {
                if (this.GetComponent<Rigidbody>().transform.position == point2.transform.position) {

                    this.isAtPoint1 = false;
                    this.isMoving = false;
                }
                else {
                    this.GetComponent<Rigidbody>().transform.position = Vector3.MoveTowards(this.GetComponent<Rigidbody>().transform.position, point2.transform.position, moveSpeed * Time.deltaTime);
                }
            }
        }
    }

    void OnTriggerEnter(Collider c) {
        // Ignored while moving, so re-entering the trigger during a ride does not restart it.
        if (c.transform.tag == "player" && !isMoving) {
            Debug.Log("platform enter");

            StartCoroutine(waitSometimeAndStartMoving());
        }
    }

    IEnumerator waitSometimeAndStartMoving() {
        // Defers the check to the end of the frame, after this frame's updates have run.
        yield return new WaitForEndOfFrame();

        if (!player.getIsPlayerHasTakenExternalMove()) {
            player.setIsMoving(true);

            SetPlayerPositions();

            if (isAtPoint1) {
                Vector3 playerPosition = player.GetComponent<Transform>().position;
                Debug.Log("pins x:" + playerPosition.x + " y:" + playerPosition.y + " z:" + playerPosition.z);
                player.movePlayerSlowly(playerPoint2);

                this.isMoving = true;           // starts platform move after calculate player position

                player.GetComponent<Sound>().playPlatform();
            }
        }
    }

    /// <summary>
    /// Picks the endpoint from the platform's exact position, where anything other than point2
    /// counts as point1, then keeps the player's offset from that endpoint. Example: point1
    /// (0,0,0), point2 (0,0,10) and player at (0.5,1,0) give offset (0.5,1,0) and playerPoint2
    /// (0.5,1,10).
    /// </summary>
    void SetPlayerPositions() {
        if (this.GetComponent<Rigidbody>().transform.position == point2.transform.position) {
            this.isAtPoint1 = false;
        }
        else {
            this.isAtPoint1 = true;
        }

        Vector3 p1 = point1.transform.position;
        Vector3 p2 = point2.transform.position;
        Vector3 pl1 = p1;
        Vector3 pl2 = p2;

        float xd = 0, yd = 0, zd = 0;

        if (this.isAtPoint1) {
            pl1 = player.GetComponent<Rigidbody>().transform.position;

            xd = pl1.x - p1.x;
            yd = pl1.y - p1.y;
            zd = pl1.z - p1.z;

            pl2 = new Vector3(p2.x + xd, p2.y + yd, p2.z + zd);
        }
        else {
            pl2 = player.GetComponent<Rigidbody>().transform.position;

            xd = pl2.x - p2.x;
            yd = pl2.y - p2.y;
            zd = pl2.z - p2.z;

            pl1 = new Vector3(p1.x + xd, p1.y + yd, p1.z + zd);
        }
        
        playerPoint2 = pl2;
    }

    void setRotation() {
        Vector3 targetDir;
        if (isAtPoint1) {
            targetDir = (point2.transform.position - point1.transform.position).normalized;
        }
        else {
            targetDir = (point1.transform.position - point2.transform.position).normalized;
        }

        // A step of PI radians covers any angle between two directions, so the platform faces the
        // travel direction after one call.
        float step = Mathf.PI;
        Vector3 newDir = Vector3.RotateTowards(this.GetComponent<Rigidbody>().transform.forward, targetDir, step, 0.0F);
        this.GetComponent<Rigidbody>().transform.rotation = Quaternion.LookRotation(newDir);
    }

    void turnLightOnOff() {
        // Each on-phase replays the sound, so with 0.2 s ticks it plays every 0.4 s while moving.
        if (isMoving) {

            isLightOn = !isLightOn;

            if (isLightOn) {
                this.GetComponent<Renderer>().material.mainTexture = lightOn;

                player.GetComponent<Sound>().playPlatform();
            }
            else {
                this.GetComponent<Renderer>().material.mainTexture = lightOff;
            }
        }
        else {
            // Once stopped, the light is forced off a single time instead of the texture being
            // rewritten on every tick.
            if (isLightOn) {
                isLightOn = false;

                this.GetComponent<Renderer>().material.mainTexture = lightOff;
            }
        }
    }

}
