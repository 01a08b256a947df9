/*
 * Carries the player through this teleporter cell, from one neighbouring entry cell to its paired
 * exit cell. OnTriggerEnter matches the player's position against neighbours given by two
 * direction-id lists, shrinks the player and moves it slowly to the teleporter centre. Update
 * waits for the player to reach the centre, then letPlayerComeOut sends it slowly on to the
 * opposite point, where the scale is restored. hasJustComeOut stops the exit from retriggering
 * until the player leaves the trigger. Static helpers pack up to three direction ids into a
 * Vector3 and back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelfTeleporter : MonoBehaviour {
    public GameObject distanceMeasurer1;
    public GameObject distanceMeasurer2;

    /// <summary>
    /// Grid step from the measurers; used here only for the wall probe radius, since
    /// getPositionFromDistance always steps by one unit.
    /// </summary>
    float distance = 1f;

    float halfRadiusMultiple = 0.25f;
    bool isMoving;
    public float moveSpeed = 2f;
    bool isComingOut;

    /// <summary>
    /// True when the player entered at playerPoint1 and leaves at playerPoint2; false for the
    /// reverse trip.
    /// </summary>
    bool isAtPoint1 = true;
    /// <summary>
    /// Direction ids (XP to ZN) of the neighbour cells. Entries at the same index in the two lists
    /// form one entry and exit pair, and -1 marks an unused slot.
    /// </summary>
    public List<int> pointDistanceIds1;
    public List<int> pointDistanceIds2;
    public Vector3 playerPoint1;
    public Vector3 playerPoint2;
    /// <summary>
    /// Player scale while passing through; unitScale is restored afterwards.
    /// </summary>
    float scale = 0.7f;
    float unitScale = 1f;

    // assuming that player cell hight is 1 and width is 1

    public Player player;

    public const int XP = 0, XN = 1, YP = 2, YN = 3, ZP = 4, ZN = 5;

    /// <summary>
    /// Set on arrival at the exit so the trigger there does not start a new trip; cleared in
    /// OnTriggerExit.
    /// </summary>
    bool hasJustComeOut;

    // Use this for initialization
    void Start () {
        distance = Mathf.Abs(distanceMeasurer1.transform.position.x - distanceMeasurer2.transform.position.x);

    }
	
	// Update is called once per frame
	void Update () {
		if(isMoving)
        {
            if (isComingOut)
            {
                if (isAtPoint1)
                {
                    // Arrival counts within 0.01 units of the target point.
                    if (isNearToLocation(player.GetComponent<Rigidbody>().transform.position, playerPoint2))
                    {
                        StartCoroutine(waitSometimeAndRestoreScaleOfPlayer());

                        isMoving = false;
                        isComingOut = false;
                        hasJustComeOut = true;
                        Debug.Log("teleporter exit");
                    }
                }
                else
                {
                    if (isNearToLocation(player.GetComponent<Rigidbody>().transform.position, playerPoint1))
                    {
                        StartCoroutine(waitSometimeAndRestoreScaleOfPlayer());

                        isMoving = false;
                        isComingOut = false;
                        hasJustComeOut = true;
                        Debug.Log("teleporter exit");
                    }
                }
            }
            else
            {
                // Waits for the inward move to reach the teleporter's own position before sending
                // the player on.
                if (player.GetComponent<Rigidbody>().transform.position == GetComponent<Rigidbody>().transform.position)
                {
                    letPlayerComeOut();
                }
            }

        }
	}
    bool isNearToLocation(Vector3 current, Vector3 target)
    {
        return Vector3.Magnitude(current - target) < 0.01f;
    }

    /// <summary>
    /// Restores full scale only after two end-of-frame waits following arrival.
    /// </summary>
    IEnumerator waitSometimeAndRestoreScaleOfPlayer()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        player.GetComponent<Transform>().localScale = new Vector3(unitScale, unitScale, unitScale);
    }

    void OnTriggerEnter(Collider other)
    {
        // Ignores the player while a trip runs or right after an exit.
        if (other.transform.tag == "player" && !isMoving && !hasJustComeOut)
        {

            Debug.Log("self teleporter enter");
            // The trip starts only if the player stands on a listed neighbour and the paired exit
            // holds no wall.
            if(setCurrentTransformPoints(other.transform.position))
            {
                isMoving = true;
                player.GetComponent<Transform>().localScale = new Vector3(scale, scale, scale);

                isComingOut = false;

                player.movePlayerSlowly(GetComponent<Rigidbody>().transform.position);
                player.GetComponent<Sound>().playTeleporter();
                
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "player")
        {
            hasJustComeOut = false;
        }
    }

    public void letPlayerComeOut()
    {
        isMoving = true;
        isComingOut = true;

        player.GetComponent<Transform>().localScale = new Vector3(scale, scale, scale);
        if (isAtPoint1)
        {
            player.movePlayerSlowly(playerPoint2);
        }
        else
        {
            player.movePlayerSlowly(playerPoint1);
        }


    }

    /// <summary>
    /// Searches the list-1 neighbours first, then list 2, and pairs each match with the same index
    /// in the other list; a later match overrides an earlier one. Example: ids1 = [XN], ids2 = [XP]
    /// and the teleporter at (3,0,0): a player at (2,0,0) gives point1 (2,0,0), point2 (4,0,0), and
    /// isAtPoint1 true.
    /// </summary>
    bool setCurrentTransformPoints(Vector3 otherPos)
    {
        bool isPositionValid = false;
        for (int i = 0; i < pointDistanceIds1.Count; ++i)
        {
            if (pointDistanceIds1[i] != -1)
            {
                Vector3 same = getPositionFromDistance(GetComponent<Rigidbody>().transform.position, pointDistanceIds1[i]);
                // Unity's Vector3 equality allows only a tiny float difference, so the player must
                // sit on the neighbour cell.
                if (otherPos == same)
                {
                    playerPoint1 = same;
                    playerPoint2 = getPositionFromDistance(GetComponent<Rigidbody>().transform.position, pointDistanceIds2[i]);
                    isPositionValid = true;
                }
            }
        }
        if(isPositionValid)
        {
            isAtPoint1 = true;
            return !isWallAtLocation(playerPoint2);
        }
        for (int i = 0; i < pointDistanceIds2.Count; ++i)
        {
            if (pointDistanceIds2[i] != -1)
            {
                Vector3 same = getPositionFromDistance(GetComponent<Rigidbody>().transform.position, pointDistanceIds2[i]);
                if (otherPos == same)
                {
                    playerPoint2 = same;
                    playerPoint1 = getPositionFromDistance(GetComponent<Rigidbody>().transform.position, pointDistanceIds1[i]);
                    isPositionValid = true;
                }
            }
        }
        if (isPositionValid)
        {
            isAtPoint1 = false;
            return !isWallAtLocation(playerPoint1);
        }
        return false;
    }

    /// <summary>
    /// Unlike the player's probe, only colliders tagged wall count here.
    /// </summary>
    bool isWallAtLocation(Vector3 destination)
    {
        float radius = halfRadiusMultiple * distance;
        Collider[] hitColliders = Physics.OverlapSphere(destination, radius);

        int noOfWall = 0;
        foreach (Collider hitCollider in hitColliders)
        {
            if(hitCollider.transform.tag == "wall")
            {
                noOfWall++;
            }
        }
        if (noOfWall > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Offsets pos by one unit along the axis named by distId; any other id returns pos unchanged.
    /// </summary>
    public static Vector3 getPositionFromDistance(Vector3 pos,int distId)
    {
            switch (distId)
            {
                case XP:
                    pos.x++;
                    break;
                case XN:
                    pos.x--;
                    break;
                case YP:
                    pos.y++;
                    break;
                case YN:
                    pos.y--;
                    break;
                case ZP:
                    pos.z++;
                    break;
                case ZN:
                    pos.z--;
                    break;
            }
            return pos;
    }


    public Vector3 getVector3FromPositionIds1()
    {
        return getVector3FromPositionIds(pointDistanceIds1);
    }
    public Vector3 getVector3FromPositionIds2()
    {
        return getVector3FromPositionIds(pointDistanceIds2);
    }
    public void setPositionIdsFromVector3For1(Vector3 v)
    {
        pointDistanceIds1 = getPositionIdsFromVector3(v);
    }
    public void setPositionIdsFromVector3For2(Vector3 v)
    {
        pointDistanceIds2 = getPositionIdsFromVector3(v);
    }

    /// <summary>
    /// Packs up to three ids into x, y and z, leaving -1 in unused slots. Example: [0,3] gives
    /// (0,3,-1). An empty list, or one with more than three entries, gives (-1,-1,-1).
    /// </summary>
    public static Vector3 getVector3FromPositionIds(List<int> list)
    {
        Vector3 v = new Vector3(-1, -1, -1);
        switch(list.Count)
        {
            case 1:
                v.x = list[0];
                break;
            case 2:
                v.x = list[0]; v.y = list[1];
                break;
            case 3:
                v.x = list[0]; v.y = list[1];v.z = list[2];
                break;
        }
        return v;
    }
    /// <summary>
    /// Unpacks the components that are not -1, in x, y, z order. Example: (0,-1,2) gives [0,2], so
    /// a -1 in the middle is dropped rather than kept as a slot.
    /// </summary>
    public static List<int> getPositionIdsFromVector3(Vector3 v)
    {
        List<int> list = new List<int>();
        if( v.x != -1)
        {
            list.Add((int)v.x);
        }
        if (v.y != -1)
        {
            list.Add((int)v.y);
        }
        if (v.z != -1)
        {
            list.Add((int)v.z);
        }
        return list;
    }

}
