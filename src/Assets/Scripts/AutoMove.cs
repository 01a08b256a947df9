/*
 * Moves its object endlessly around a closed loop of six points, each two units from the start
 * along x, y or z. Update alternates between picking the next point and stepping toward it at
 * moveSpeed units per second. On arrival it truncates the position to whole numbers before the
 * next target is chosen.
 */
using UnityEngine;

public class AutoMove : MonoBehaviour {

    Vector3[] positions;
    int noOfPositions = 6;
    private float moveSpeed = 2f;
    int currentPosition;

    Vector3 targetPosition;
    bool isMoving;
	/// <summary>
	/// The loop is built from the position at Start, so moving the object before Start shifts the
	/// whole path.
	/// </summary>
	void Start () {
        positions = new Vector3[noOfPositions];
        Vector3 startPosition = transform.position;
         positions[0] = startPosition;
         positions[1] = new Vector3(startPosition.x - 2,startPosition.y,  startPosition.z);
         positions[2] = new Vector3(startPosition.x - 2, startPosition.y + 2,  startPosition.z);
         positions[3] = new Vector3(startPosition.x - 2, startPosition.y + 2,  startPosition.z - 2);
         positions[4] = new Vector3(startPosition.x , startPosition.y + 2,  startPosition.z - 2);
         positions[5] = new Vector3(startPosition.x , startPosition.y,  startPosition.z - 2);

    }
	
	// Update is called once per frame
	void Update () {
        if (isMoving)
        {
            if (GetComponent<Transform>().position == targetPosition)
            {
                isMoving = false;
                GetComponent<Transform>().position = correctPosition(GetComponent<Transform>().position);

            }
            else
            {
                GetComponent<Transform>().position = Vector3.MoveTowards(GetComponent<Transform>().position, targetPosition, moveSpeed * Time.deltaTime);
            }
        }
        else
        {
            movePlayer();
        }
	}

    private void movePlayer()
    {
        setTargetPosition();
        isMoving = true;
    }
    private void setTargetPosition()
    {
        // currentPosition starts at 0, so the first target is positions[1]. After index 5 it wraps
        // back to 0.
        currentPosition++;
        if (currentPosition >= noOfPositions)
        {
            currentPosition = 0;
        }
        targetPosition = positions[currentPosition];
    }

    private Vector3 correctPosition(Vector3 pos)
    {
        // Casting to int truncates toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
        int x = (int)pos.x;
        int y = (int)pos.y;
        int z = (int)pos.z;
        return new Vector3(x, y, z);
    }
}
