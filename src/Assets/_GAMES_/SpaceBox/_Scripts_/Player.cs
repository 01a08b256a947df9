/*
 * Moves a player cube one grid step at a time along wall surfaces, driven by a six-segment
 * on-screen joystick drawn in OnGUI. Start sizes and places the joystick. Each frame, Update
 * either animates toward the current destination or, when idle, reads touch or mouse input and
 * turns the pointer position into a segment id. That id is remapped for the current camera side
 * and turned into a target cell. A step is accepted only when a wall neighbours the current cell,
 * the target cell is free and some wall runs alongside both cells. Other objects can push the
 * player slowly through movePlayerSlowly, which shows every segment disabled until that move ends,
 * while setIsLevelCompleted and setIsTutorialShowing stop input and hide the joystick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Player : MonoBehaviour
{
    public GameObject distanceMeasurer1;
    public GameObject distanceMeasurer2;
    /// <summary>
    /// Length of one grid step in world units. Start replaces it with the x gap between the two
    /// measurer objects, and it is used for every neighbour offset and for the wall probe radius.
    /// </summary>
    float distance = 1f;
    /// <summary>
    /// Wall probes use a sphere of radius halfRadiusMultiple * distance, for example 0.25 when a
    /// step is one unit.
    /// </summary>
    float halfRadiusMultiple = 0.25f;
    /// <summary>
    /// Camera side set through setCameraPosition; values 0 to 3 select a remapping in
    /// getSwipeMoveIdBaseOnCamera, and any other value leaves ids unchanged.
    /// </summary>
    int currentCameraPosition;
    /// <summary>
    /// Pointer positions compared by isEnoughSwipeToMove; end is updated on every press and while
    /// holding.
    /// </summary>
    Vector3 start, end, current;
    public GameObject gameUIManager;
    public float normalMoveSpeed = 5f;
    public float slowMoveSpeed = 2f;
    /// <summary>
    /// Seconds a press must be held, measured from swipeStartTime, before a moving touch or held
    /// mouse repeats a step; resetSwipeParameters restarts this wait after each step.
    /// </summary>
    float continuesMoveTimeInterval = 0.4f;
    bool isMoving;
    public float moveSpeed = 5f;
    /// <summary>
    /// Target of the current move, always truncated to whole coordinates by correctPosition before
    /// it is stored.
    /// </summary>
    Vector3 destination;
    float swipeStartTime;

    bool isTouching;
    /// <summary>
    /// Index 0 to 5 of the segment drawn with the pressed texture.
    /// </summary>
    int currentPressedButton = -1;    //no ID should be -1
    float joystickButtonHalfWidth = 0.216506f, CV = 0.375f;
    /// <summary>
    /// Per joystick segment, whether that step is allowed from the current cell; a false entry
    /// draws the disabled texture. Refreshed in Start and whenever a move finishes.
    /// </summary>
    bool[] isMovePossibleInDirection = { true, true, true, true, true, true };
    /// <summary>
    /// The joystick diameter in pixels is half the screen width, clamped to this 200 to 600 range.
    /// </summary>
    float joystickSize = 200f, maxJoystickSize = 600f, minJoystickSize = 200f;

    public Texture[] joystickButtonImages;
    public Texture buttonNormal;
    public Texture buttonPressed;
    public Texture buttonDisable;
    /// <summary>
    /// Centre of the joystick in GUI coordinates, whose y axis points down from the top of the
    /// screen.
    /// </summary>
    Vector2 joystickPos;

    bool isTutorialShowing;
    /// <summary>
    /// True while a move started by movePlayerSlowly is running; all segments then draw disabled.
    /// </summary>
    bool isMovingByExternal;


    // Use this for initialization
    void Start()
    {
        // Only the x gap counts, so the two measurers must be placed one step apart along x.
        distance = Mathf.Abs(distanceMeasurer1.transform.position.x - distanceMeasurer2.transform.position.x);

        // Example: a 1080 px wide screen gives 540, kept as is; a 1600 px screen gives 800,
        // clamped to 600; a 300 px screen gives 150, raised to 200.
        float tempScale = Screen.width * 0.5f;
        if (tempScale > maxJoystickSize)
        {
            joystickSize = maxJoystickSize;
        }
        else if (tempScale < minJoystickSize)
        {
            joystickSize = minJoystickSize;
        }
        else
        {
            joystickSize = tempScale;
        }
        // Centred horizontally, with the joystick's bottom edge 5% of the screen height above the
        // bottom. Example: height 1920 and size 540 give y = 1920 - 270 - 96 = 1554.
        joystickPos = new Vector2((Screen.width / 2), Screen.height - (joystickSize / 2) - Screen.height*0.05f);
        
        // The half width starts as a fraction of the joystick size and becomes pixels here, so
        // this must come after joystickSize is final.
        joystickButtonHalfWidth *= joystickSize;
        CV *= joystickSize;
        setIsMovePossibleInAllDirection();
    }

    bool isLevelCompleted;
    // Update is called once per frame
    void Update()
    {
        if (isMoving)
        {
            // MoveTowards returns the target exactly once it is within one step, so this exact
            // comparison does end the move.
            if (transform.position == destination)
            {
                isMoving = false;
                // Snaps the finished position to whole coordinates before the neighbour checks run
                // from it.
                transform.position = correctPosition(transform.position);
                // The set of allowed segments depends on the walls around the new cell, so it is
                // recomputed on arrival.
                setIsMovePossibleInAllDirection();

                if (isMovingByExternal)
                {
                    isMovingByExternal = false;
                }
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, destination, moveSpeed * Time.deltaTime);
            }
            // Movement input is ignored during a move, but a release still clears the pressed
            // highlight.
            checkForTouchEnded();
        }
        else if (!isLevelCompleted && !isTutorialShowing)
        {
            checkForButtonInput();

        }
        

        // After completion, drop the touch so no segment can stay highlighted.
        if (isLevelCompleted)
        {
            isTouching = false;
            StartCoroutine(resetCurrentJoystickImageId());
        }

    }
    void OnGUI()
    {
        if (!isLevelCompleted && !isTutorialShowing)
        {
            drawButtons();
        }
    }

    void drawButtons()
    {
        // Each segment rotates the GUI matrix further, so the original matrix is saved and
        // restored after the loop.
        Matrix4x4 tempMatrix= GUI.matrix;
        // Segment i is a rectangle from the joystick's top edge down to its centre. The matrix is
        // then turned 60 degrees about the centre, so segment 0 points up and each following one
        // sits 60 degrees further clockwise, matching the sectors in getDirectionIdFromAngle.
        for (int i=0; i<6; ++i)
        {
            // Pressed wins over enabled, and enabled wins over disabled; during an external move,
            // only a pressed segment escapes the disabled look.
            if (i == currentPressedButton)
            {
                GUI.DrawTexture(new Rect(joystickPos.x - joystickButtonHalfWidth, joystickPos.y - (joystickSize / 2), joystickButtonHalfWidth * 2, joystickSize/2),
                                buttonPressed);
            }
            else if (isMovePossibleInDirection[i] && !isMovingByExternal)
            {
                GUI.DrawTexture(new Rect(joystickPos.x - joystickButtonHalfWidth, joystickPos.y - (joystickSize / 2), joystickButtonHalfWidth * 2, joystickSize / 2),
                                buttonNormal);
            }
            else
            {
                GUI.DrawTexture(new Rect(joystickPos.x - joystickButtonHalfWidth, joystickPos.y - (joystickSize / 2), joystickButtonHalfWidth * 2, joystickSize/2),
                                buttonDisable);
            }
            GUIUtility.RotateAroundPivot(60, joystickPos);
        }
        GUI.matrix = tempMatrix;
    }

    /// <summary>
    /// Each segment is tested as a swipe, so the camera remapping also decides which segments
    /// appear enabled.
    /// </summary>
    public void setIsMovePossibleInAllDirection()
    {
        for (int i = 0; i < 6; ++i)
        {
            isMovePossibleInDirection[i] = isMovePossible(true, i, transform);
        }
    }

    /// <summary>
    /// The int cast truncates toward zero: 2.7 becomes 2 and -1.7 becomes -1.
    /// </summary>
    Vector3 correctPosition(Vector3 pos)
    {
        int x = (int)pos.x;
        int y = (int)pos.y;
        int z = (int)pos.z;
        return new Vector3(x, y, z);
    }

    void checkForInput()
    {
        //for eidtor
        if (Input.GetKeyDown("up"))
        {
            move(false, 0, transform);
        }
        else if (Input.GetKeyDown("right"))
        {
            move(false, 1, transform);
        }
        else if (Input.GetKeyDown("down"))
        {
            move(false, 2, transform);
        }
        else if (Input.GetKeyDown("left"))
        {
            move(false, 3, transform);
        }
        int tolerance = 50;
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                start = touch.position;
                end = start;
                current = start;
                swipeStartTime = Time.time;

            }
            else if (touch.phase == TouchPhase.Ended)
            {
                end = touch.position;
                Debug.Log("swipe");
                tryToMoveInDirection(transform);
                StartCoroutine(resetSwipeParameters());
            }
            else if (touch.phase == TouchPhase.Moved && (Time.time - swipeStartTime) > continuesMoveTimeInterval)
            {
                current = touch.position;
                Debug.Log("continues swipe");
                if (Mathf.Abs(current.x - end.x) > tolerance || Mathf.Abs(current.y - end.y) > tolerance)
                {
                    start = end;
                    Debug.Log("start cahnge");
                }

                end = current;
                tryToMoveInDirection(transform);
                StartCoroutine(resetSwipeParameters());
            }

        }
        else if (Input.GetMouseButtonDown(0))
        {
            start = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            end = start;
            current = start;
            swipeStartTime = Time.time;

        }
        else if (Input.GetMouseButtonUp(0))
        {
            end = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            tryToMoveInDirection(transform);
            StartCoroutine(resetSwipeParameters());
        }
        else if (Input.GetMouseButton(0) && (Time.time - swipeStartTime) > continuesMoveTimeInterval)
        {
            current = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            if (Mathf.Abs(current.x - end.x) > tolerance || Mathf.Abs(current.y - end.y) > tolerance)
            {
                start = end;
                Debug.Log("start cahnge");
            }

            end = current;
            Debug.Log("continues swipe");
            tryToMoveInDirection(transform);
            StartCoroutine(resetSwipeParameters());



        }


        

    }

    /// <summary>
    /// A single touch and the left mouse button are handled the same way. A press sets isTouching
    /// and starts the hold timer. A release steps toward the segment under the pointer. Once the
    /// hold time has passed, each moving-touch frame, or each held mouse frame, steps again. Any
    /// touch count other than one falls through to the mouse checks.
    /// </summary>
    void checkForButtonInput()
    {
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                swipeStartTime = Time.time;
                end = touch.position;

                isTouching = true;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                // The release position picks the segment; outside the joystick circle the id is
                // -1, and no step is taken.
                tryToMoveInGivenDirection(transform, getMovementIdFromTouchRegion(touch.position));
                // Restarts the hold timer so a repeat needs another full interval.
                StartCoroutine(resetSwipeParameters());

                isTouching = false;
                // Clears the highlight 0.1 s after release.
                StartCoroutine(resetCurrentJoystickImageId());
            }
            else if (touch.phase == TouchPhase.Moved && (Time.time - swipeStartTime) > continuesMoveTimeInterval)
            {
                // Repeat step while the finger keeps moving after the hold time; a stationary
                // finger does not repeat.
                tryToMoveInGivenDirection(transform, getMovementIdFromTouchRegion(touch.position));
                StartCoroutine(resetSwipeParameters());
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                // Before the hold time passes, only the pointer position is recorded.
                end = touch.position;
            }

        }
        else if (Input.GetMouseButtonDown(0))
        {
            swipeStartTime = Time.time;
            end = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

            isTouching = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            tryToMoveInGivenDirection(transform, getMovementIdFromTouchRegion(new Vector2(Input.mousePosition.x, Input.mousePosition.y)));
            StartCoroutine(resetSwipeParameters());

            isTouching = false;
            StartCoroutine(resetCurrentJoystickImageId());
        }
        else if (Input.GetMouseButton(0) && (Time.time - swipeStartTime) > continuesMoveTimeInterval)
        {
            tryToMoveInGivenDirection(transform, getMovementIdFromTouchRegion(new Vector2(Input.mousePosition.x, Input.mousePosition.y)));
            StartCoroutine(resetSwipeParameters());
        }
        else if (Input.GetMouseButton(0))
        { 
            end = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
    }
    /// <summary>
    /// Only clears the highlight on release; used while a move is running, when checkForButtonInput
    /// is skipped.
    /// </summary>
    void checkForTouchEnded()
    {
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Ended)
            {
                StartCoroutine(resetCurrentJoystickImageId());
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            StartCoroutine(resetCurrentJoystickImageId());
        }
    }

    /// <summary>
    /// Waits until the end of the frame before restarting the hold timer, so the next repeat needs
    /// another continuesMoveTimeInterval of holding.
    /// </summary>
    IEnumerator resetSwipeParameters()
    {
        yield return new WaitForEndOfFrame();
        swipeStartTime = Time.time;
    }
    /// <summary>
    /// Leaves the pressed segment visible for 0.1 s before clearing it.
    /// </summary>
    IEnumerator resetCurrentJoystickImageId()
    {
        yield return new WaitForSeconds(0.1f);
        setCurrentJoystickButtonImageId(-1);
    }

    //return -1 if outside image
    int getMovementIdFromTouchRegion(Vector2 pos)
    {
        // Input positions have their origin at the bottom left, while GUI coordinates start at the
        // top left, so y is flipped before comparing with joystickPos.
        pos.y = Screen.height - pos.y;
        float distance = getDistanceFromJoystickCenter(pos);

        // Gives the pointer's angle around the joystick centre in degrees, counter-clockwise from
        // the right, with y pointing up again. Example: 100 px straight right gives 0 and id 1;
        // 100 px straight up gives 90 and id 0.
        int angle = (int)(Mathf.Atan2((joystickPos.y - pos.y), (pos.x - joystickPos.x)) * 180 / Mathf.PI);
        if (angle < 0)
        {
            angle += 360;
        }
        int moveID = getDirectionIdFromAngle(angle);

        // Only points inside the joystick circle count. The highlight is set from the id here, but
        // setCurrentJoystickButtonImageId keeps it only while a press is active.
        if (distance <= joystickSize / 2)
        {
            setCurrentJoystickButtonImageId(moveID);
            return moveID;
        }
        setCurrentJoystickButtonImageId(-1);
        return -1;
    }

    float getDistanceFromJoystickCenter(Vector2 pos)
    {
        return (Mathf.Sqrt((pos.x - joystickPos.x) * (pos.x - joystickPos.x) + ((pos.y - joystickPos.y) * (pos.y - joystickPos.y))));
    }
    void setCurrentJoystickButtonImageId(int moveId)
    {
        // Ids outside 0 to 5, or any id when no press is active, clear the highlight.
        if (moveId >= 0 && moveId < 6 && isTouching)
        {
            currentPressedButton = moveId;
        }
        else
        {
            currentPressedButton = -1;
        }
    }

    public bool getIsMoving()
    {
        return isMoving;
    }
    /// <summary>
    /// Lets other objects start or stop the movement in Update without changing destination.
    /// </summary>
    public void setIsMoving(bool isM)
    {
        isMoving = isM;
    }

    /// <summary>
    /// Set from a movePlayerSlowly call until the end of that frame; further slow-move requests in
    /// that window are ignored.
    /// </summary>
    bool isPlayerHasTakenExternalMove;
    
    public bool getIsPlayerHasTakenExternalMove()
    {
        return isPlayerHasTakenExternalMove;
    }

    float getDirectionAngleFromDirectionId(int moveId)
    {
        int moveAngle = 0;
        switch (moveId)
        {
            case 0:
                moveAngle = 90;
                break;
            case 1:
                moveAngle = 30;
                break;
            case 2:
                moveAngle = 330;
                break;
            case 3:
                moveAngle = 270;
                break;
            case 4:
                moveAngle = 210;
                break;
            case 5:
                moveAngle = 150;
                break;
        }
        return moveAngle;
    }

    int getDirectionId(Vector2 s, Vector2 e)
    {
        int moveAngle = (int)(Mathf.Atan2((e.y - s.y), (e.x - s.x)) * 180 / Mathf.PI);

        return getDirectionIdFromAngle(moveAngle);
    }

    /// <summary>
    /// Splits the circle into six 60-degree sectors: id 0 is centred on 90 degrees, and ids
    /// increase clockwise, with 1 on 30, 2 on 330, 3 on 270, 4 on 210 and 5 on 150. Negative angles
    /// are wrapped first; -1 comes back only for angles below -360 or of 360 and above.
    /// </summary>
    int getDirectionIdFromAngle(int angle)
    {
        if (angle < 0)
        {
            angle = 360 + angle;
        }
        if (angle >= 60 && angle < 120)
        {
            return 0;
        }
        else if (angle >= 0 && angle < 60)
        {
            return 1;
        }
        else if (angle >= 300 && angle < 360)
        {
            return 2;
        }
        else if (angle >= 240 && angle < 300)
        {
            return 3;
        }
        else if (angle >= 180 && angle < 240)
        {
            return 4;
        }
        else if (angle >= 120 && angle < 180)
        {
            return 5;
        }
        return -1;
    }

    /// <summary>
    /// True when end lies more than 50 px from start along x or along y. Example: start (0,0) and
    /// end (30,60) passes on y; end (30,40) fails.
    /// </summary>
    bool isEnoughSwipeToMove()
    {
        int tolerance = 50;
        if (Mathf.Abs(end.x - start.x) > tolerance || Mathf.Abs(end.y - start.y) > tolerance)
        {
            return true;
        }
        return false;
    }

    void tryToMoveInDirection(Transform player)
    {
        if (isEnoughSwipeToMove())
        {
            int moveId = getDirectionId(start, end);
            if (moveId != -1)
                move(true, moveId, player);
        }

    }
    /// <summary>
    /// Steps only when isEnoughSwipeToMove passes and the id is a real segment.
    /// </summary>
    void tryToMoveInGivenDirection(Transform player, int moveId)
    {
        if (isEnoughSwipeToMove() && moveId != -1)
        {
            move(true, moveId, player);
        }
    }

    /// <summary>
    /// Computes the destination twice, once inside isMovePossible and once for the move itself.
    /// </summary>
    void move(bool isSwipe, int moveId, Transform player)
    {
        if (isMovePossible(isSwipe, moveId, player))
        {
            movePlayer(getRequiredDestination(isSwipe, moveId, player));
        }
    }

    /// <summary>
    /// All three checks must hold. A wall must touch one of the six neighbours of the current cell,
    /// the target cell must hold no wall, and isContinousPathToGivenDestination must find a wall
    /// beside both cells on the same side.
    /// </summary>
    bool isMovePossible(bool isSwipe, int moveId, Transform player)
    {
        Vector3 pos = player.position;
        Vector3 destination = getRequiredDestination(isSwipe, moveId, player);


        if (isWallAroundSixDirection(pos) && !isWallAtLocation(destination)
            && isContinousPathToGivenDestination(pos, destination))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// For swipes, the camera-adjusted id picks the axis: 0 is +y, 1 is -x, 2 is +z, 3 is -y, 4 is
    /// +x and 5 is -z, each by one distance. An unmatched id leaves the destination at the current
    /// position.
    /// </summary>
    Vector3 getRequiredDestination(bool isSwipe, int moveId, Transform player)
    {
        Vector3 pos = player.position;
        Vector3 destination = pos;
        if (isSwipe)
        {
            switch (getSwipeMoveIdBaseOnCamera(moveId))
            {
                case 0:
                    destination.y += distance;
                    break;
                case 1:
                    destination.x -= distance;
                    break;
                case 2:
                    destination.z += distance;
                    break;
                case 3:
                    destination.y -= distance;
                    break;
                case 4:
                    destination.x += distance;
                    break;
                case 5:
                    destination.z -= distance;
                    break;
            }
        }
        else
        {
            if (isWallBelow(0, pos))
            {
                switch (moveId)
                {
                    case 0:
                        destination.y += distance;
                        break;
                    case 1:
                        destination.z += distance;
                        break;
                    case 2:
                        destination.y -= distance;
                        break;
                    case 3:
                        destination.z -= distance;
                        break;
                }
            }
            else if (isWallBelow(1, pos))
            {
                switch (moveId)
                {
                    case 0:
                        destination.x -= distance;
                        break;
                    case 1:
                        destination.z += distance;
                        break;
                    case 2:
                        destination.x += distance;
                        break;
                    case 3:
                        destination.z -= distance;
                        break;
                }
            }
            else if (isWallBelow(2, pos))
            {
                switch (moveId)
                {
                    case 0:
                        destination.y += distance;
                        break;
                    case 1:
                        destination.x -= distance;
                        break;
                    case 2:
                        destination.y -= distance;
                        break;
                    case 3:
                        destination.x += distance;
                        break;
                }
            }
        }
        return destination;
    }

    /// <summary>
    /// Starts the move at once at normal speed; Update carries it out.
    /// </summary>
    public void movePlayer(Vector3 destination)
    {
        moveSpeed = normalMoveSpeed;
        this.destination = correctPosition(destination);
        isMoving = true;
    }

    /// <summary>
    /// Stores the truncated target and the slow speed now, but the coroutine sets isMoving only at
    /// the end of the frame. Until then, further calls are dropped by the
    /// isPlayerHasTakenExternalMove guard.
    /// </summary>
    public void movePlayerSlowly(Vector3 destination)
    {
        if (!isPlayerHasTakenExternalMove)
        {
            isPlayerHasTakenExternalMove = true;
            moveSpeed = slowMoveSpeed;
            this.destination = correctPosition(destination);
            StartCoroutine(waitSometimeAndMovePlayerSlowly());
        }

    }

    IEnumerator waitSometimeAndMovePlayerSlowly()
    {
        yield return new WaitForEndOfFrame();
        isPlayerHasTakenExternalMove = false;
        isMoving = true;
        // Marks the move as external so the joystick draws disabled; Update clears the mark on
        // arrival.
        isMovingByExternal = true;
    }

    bool isWallBelow(int planeId, Vector3 pos)
    {
        Vector3 negativeSide = pos;
        switch (planeId)
        {
            case 0:
                negativeSide.x -= distance;
                break;
            case 1:
                negativeSide.y -= distance;
                break;
            case 2:
                negativeSide.z -= distance;
                break;
        }

        Vector3 positiveSide = pos;
        switch (planeId)
        {
            case 0:
                positiveSide.x += distance;
                break;
            case 1:
                positiveSide.y += distance;
                break;
            case 2:
                positiveSide.z += distance;
                break;
        }

        if (isWallAtLocation(negativeSide) || isWallAtLocation(positiveSide))
        {
            return true;
        }
        return false;

    }
    /// <summary>
    /// Any collider in the probe sphere counts as a wall unless it is tagged player or diamond, so
    /// the player itself and diamonds never block a cell.
    /// </summary>
    bool isWallAtLocation(Vector3 destination)
    {
        float radius = halfRadiusMultiple * distance;
        Collider[] hitColliders = Physics.OverlapSphere(destination, radius);

        int noOfWall = 0;
        foreach (Collider hitCollider in hitColliders)
        {
            if(hitCollider.transform.tag == "player" || hitCollider.transform.tag == "diamond")
            {
                continue;
            }
            noOfWall++;
        }

        if (noOfWall > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks each of the six sides for a wall next to both cells. Example: pos (0,0,0), dest
    /// (0,1,0), with walls at (1,0,0) and (1,1,0), passes on the +x side. With a wall only at
    /// (1,0,0), that side fails.
    /// </summary>
    bool isContinousPathToGivenDestination(Vector3 pos, Vector3 dest)
    {
        Vector3 posXPlus = pos;
        Vector3 posXMinus = pos;
        Vector3 posYPlus = pos;
        Vector3 posYMinus = pos;
        Vector3 posZPlus = pos;
        Vector3 posZMinus = pos;

        Vector3 destXPlus = dest;
        Vector3 destXMinus = dest;
        Vector3 destYPlus = dest;
        Vector3 destYMinus = dest;
        Vector3 destZPlus = dest;
        Vector3 destZMinus = dest;

        //plane x
        posXPlus.x += distance;
        destXPlus.x += distance;

        posXMinus.x -= distance;
        destXMinus.x -= distance;

        //plane y
        posYPlus.y += distance;
        destYPlus.y += distance;

        posYMinus.y -= distance;
        destYMinus.y -= distance;

        //plane z
        posZPlus.z += distance;
        destZPlus.z += distance;

        posZMinus.z -= distance;
        destZMinus.z -= distance;

        if ((isWallAtLocation(posXPlus) && isWallAtLocation(destXPlus)) || (isWallAtLocation(posXMinus) && isWallAtLocation(destXMinus))
            || (isWallAtLocation(posYPlus) && isWallAtLocation(destYPlus)) || (isWallAtLocation(posYMinus) && isWallAtLocation(destYMinus))
            || (isWallAtLocation(posZPlus) && isWallAtLocation(destZPlus)) || (isWallAtLocation(posZMinus) && isWallAtLocation(destZMinus)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True if any of the six face neighbours of pos holds a wall.
    /// </summary>
    bool isWallAroundSixDirection(Vector3 pos)
    {
        Vector3 xMinus = pos;
        xMinus.x -= distance;

        Vector3 xPlus = pos;
        xPlus.x += distance;

        Vector3 yMinus = pos;
        yMinus.y -= distance;

        Vector3 yPlus = pos;
        yPlus.y += distance;

        Vector3 zMinus = pos;
        zMinus.z -= distance;

        Vector3 zPlus = pos;
        zPlus.z += distance;

        return isWallAtLocation(xMinus) || isWallAtLocation(xPlus) || isWallAtLocation(yMinus) || isWallAtLocation(yPlus) || isWallAtLocation(zMinus) || isWallAtLocation(zPlus);
    }

    public void setCameraPosition(int pos)
    {
        currentCameraPosition = pos;
    }

    /// <summary>
    /// Ids 0 and 3 (straight up and down on the joystick) never change; the four sideways ids are
    /// permuted per camera side. Example: with camera 1, joystick id 1 becomes 5, which
    /// getRequiredDestination turns into a step along -z.
    /// </summary>
    int getSwipeMoveIdBaseOnCamera(int old)
    {
        switch(currentCameraPosition)
        {
            case 0://front
                return old;
            case 1://right
                switch(old)
                {
                    case 0:
                        return 0;
                    case 1:
                        return 5;
                    case 2:
                        return 1;
                    case 3:
                        return 3;
                    case 4:
                        return 2;
                    case 5:
                        return 4;
                }
                break;
            case 2://back
                switch (old)
                {
                    case 0:
                        return 0;
                    case 1:
                        return 4;
                    case 2:
                        return 5;
                    case 3:
                        return 3;
                    case 4:
                        return 1;
                    case 5:
                        return 2;
                }
                break;
            case 3://left
                switch (old)
                {
                    case 0:
                        return 0;
                    case 1:
                        return 2;
                    case 2:
                        return 4;
                    case 3:
                        return 3;
                    case 4:
                        return 5;
                    case 5:
                        return 1;
                }
                break;
        }
        return old;
    }

    

    /// <summary>
    /// Also forwards the state to the GameUIManager component on gameUIManager; while set, Update
    /// reads no input and OnGUI hides the joystick.
    /// </summary>
    public void setIsLevelCompleted(bool isCompleted)
    {
        isLevelCompleted = isCompleted;
        gameUIManager.GetComponent<GameUIManager>().setLevelCompleted(isCompleted);
    }

    public bool getIsLevelCompleted()
    {
        return isLevelCompleted;
    }

    /// <summary>
    /// While set, Update reads no input and OnGUI hides the joystick.
    /// </summary>
    public void setIsTutorialShowing(bool isShowing)
    {
        isTutorialShowing = isShowing;
    }

    public bool getIsTutorialShowing()
    {
        return isTutorialShowing;
    }
}
