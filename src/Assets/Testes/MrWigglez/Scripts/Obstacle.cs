/*
 * Slides a separate block object between this object's own position (closed) and a spot one unit
 * away along an axis picked at start (open). OpenObstacle and CloseObstacle only set flags and
 * shrink the block slightly. Update then steps the block each frame and restores full scale when
 * it arrives. While the block is moving, isOpen holds the state being left, so Update reads it as
 * the direction to travel.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {

    private bool isOpen;

    private bool isMoving;

    public GameObject obstacleBlock;

    public int blockPositionId;

    public Vector3 blockPosition;

    public float moveSpeed = 2.0f;

    /// <summary>
    /// Scale the block has while it travels; unitScale is put back once it arrives at either end.
    /// </summary>
    private float scale = 0.99f;

    private float unitScale = 1.0f;

    /// <summary>
    /// Axis ids for blockPositionId: positive or negative X, Y or Z.
    /// </summary>
    public const int XP = 0;
    public const int XN = 1;
    public const int YP = 2;
    public const int YN = 3;
    public const int ZP = 4;
    public const int ZN = 5;

    void Start() {
        // Computed once here, so moving this object after Start does not move the open spot.
        blockPosition = getPositionFromDistance(this.GetComponent<Transform>().position, blockPositionId);
    }

    // Update is called once per frame
    void Update() {
        if (isMoving) {
            // The block was open, so it travels back to this object's own position. MoveTowards
            // never overshoots, so the equality check is eventually met.
            if (isOpen) {
                if (obstacleBlock.GetComponent<Transform>().position == this.GetComponent<Transform>().position) {
                    this.isOpen = false;
                    this.isMoving = false;

                    obstacleBlock.GetComponent<Transform>().localScale = new Vector3(unitScale, unitScale, unitScale);
                }
                else {
                    obstacleBlock.GetComponent<Transform>().position = Vector3.MoveTowards(obstacleBlock.GetComponent<Transform>().position, this.GetComponent<Transform>().position, moveSpeed * Time.deltaTime);
                }
            }
            else {
                if (obstacleBlock.GetComponent<Transform>().position == blockPosition) {
                    this.isOpen = true;
                    this.isMoving = false;

                    obstacleBlock.GetComponent<Transform>().localScale = new Vector3(unitScale, unitScale, unitScale);
                }
                else {
                    obstacleBlock.GetComponent<Transform>().position = Vector3.MoveTowards(obstacleBlock.GetComponent<Transform>().position, blockPosition, moveSpeed * Time.deltaTime);
                }
            }
        }
    }

    public void OpenObstacle() {
        this.isMoving = true;
        this.isOpen = false;

        obstacleBlock.GetComponent<Transform>().localScale = new Vector3(scale, scale, scale);
        Debug.Log("OpenObstacle");
    }

    public void CloseObstacle() {
        this.isMoving = true;
        this.isOpen = true;

        obstacleBlock.GetComponent<Transform>().localScale = new Vector3(scale, scale, scale);
        Debug.Log("CloseObstacle");
    }

    /// <summary>
    /// pos is a struct copy, so the caller's vector is untouched, and an id outside 0-5 returns it
    /// unchanged. Example: (3,0,5) with YN gives (3,-1,5).
    /// </summary>
    public static Vector3 getPositionFromDistance(Vector3 pos, int distId) {
        switch (distId) {
            case XP: pos.x += 1; break;
            case XN: pos.x -= 1; break;
            case YP: pos.y += 1; break;
            case YN: pos.y -= 1; break;
            case ZP: pos.z += 1; break;
            case ZN: pos.z -= 1; break;
        }

        return pos;
    }
}
