/*
 * Orbits the camera in quarter turns around a fixed point above the board and draws two on-screen
 * rotation buttons. A rotate call records the start angle of the current corner, steps
 * currentPosition through 0..3 and tells the Player the new corner at once. Update then grows
 * angleRotated each frame until it reaches π/2, placing the camera on a circle, looking at the
 * center and forcing a fixed pitch. When the turn ends, the camera snaps to the stored pose for
 * the new corner and the Player is told that movement is allowed again.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {

    public Player player;

    public GUISkin rotationButtonSkin1;
    public GUISkin rotationButtonSkin2;

    float rotationButtonWidth;
    float rotationButtonHeight;
    Rect rotationRect1;
    Rect rotationRect2;
    private float rotationButtonSizeFactor = 0.1f;
    private float rotationButtonMarginLeftFactor = 0.05f;

    private bool isMoving;
    private bool isClockwise;
    private float rotationTime = 1f;
    private int currentPosition = 0;
    private float currentAngle = 0;
    private float angleRotated;
    /// <summary>
    /// This is the distance from the center to each corner in the x-z plane. A corner such as
    /// (10,10) lies 6.5 units from 3.5 on both axes, so the radius is sqrt(2)*6.5 ≈ 9.19.
    /// </summary>
    private float radius = Mathf.Sqrt(2)*6.5f;
    Vector3 center = new Vector3(7/2f,7,7/2f);
    int angleClockwise = 90;
    int angleAnticlockwise = -90;

    Vector3 pos0 = new Vector3(10, 7, 10);
    Vector3 pos1 = new Vector3(-3, 7, 10);
    Vector3 pos2 = new Vector3(-3, 7, -3);
    Vector3 pos3 = new Vector3(10, 7, -3);

    /// <summary>
    /// All four corners share one pitch, which Update also forces during a turn. Only the yaw
    /// differs, by 90° from one corner to the next.
    /// </summary>
    Vector3 rot0 = new Vector3(35.2644f, 225, 0);
    Vector3 rot1 = new Vector3(35.2644f, 135, 0);
    Vector3 rot2 = new Vector3(35.2644f, 45, 0);
    Vector3 rot3 = new Vector3(35.2644f, 315, 0);
    // Use this for initialization
    void Start () {
        // The buttons are square, 10% of the screen width, and sit in the bottom-left and
        // bottom-right corners with 5% margins. On a 1000x600 screen each is 100 px, with the left
        // one at x=50 and y=600-100-30=470.
        rotationButtonWidth = Screen.width * rotationButtonSizeFactor;
        rotationButtonHeight = rotationButtonWidth;
        rotationRect1 = new Rect(Screen.width * rotationButtonMarginLeftFactor, Screen.height-rotationButtonHeight- (Screen.height * rotationButtonMarginLeftFactor), rotationButtonWidth, rotationButtonHeight);
        rotationRect2 = new Rect(Screen.width - (Screen.width * rotationButtonMarginLeftFactor) -rotationButtonWidth, Screen.height-rotationButtonHeight - (Screen.height * rotationButtonMarginLeftFactor), rotationButtonWidth, rotationButtonHeight);
    }
	
	// Update is called once per frame
	void Update () {
        if (isMoving)
        {
            // The finish check runs on the frame after the last step, so the snap, the flag reset
            // and the Player notice happen one frame after angleRotated reaches π/2.
            if (angleRotated >= Mathf.PI/2)
            {
                isMoving = false;
                isClockwise = false;
                setCameraOnExactPosition();
                player.setIsMovePossibleInAllDirection();
                
            }
            else
            {
                // The turn speed is 90 degrees per rotationTime seconds. At 60 fps with
                // rotationTime 1, one frame turns 1.5°, which adds about 0.026 rad to
                // angleRotated.
                float angle =isClockwise? angleClockwise * (Time.deltaTime / rotationTime): angleAnticlockwise*(Time.deltaTime / rotationTime);
                angleRotated += Mathf.Abs(angle * Mathf.PI/180);
                // This clamps the overshoot of the final step, so the camera stops exactly a
                // quarter turn from its start.
                if (angleRotated > Mathf.PI / 2)
                {
                    float diff = angleRotated - (Mathf.PI / 2);
                    angleRotated -= diff;
                    angle -= diff * 180 / Mathf.PI;
                }
                Vector3 moveCoords;
                // Clockwise lowers theta and anticlockwise raises it. The π/4 offset maps angle 0
                // to pos0: x = 3.5 + cos(π/4)*9.19 = 10.
                float theta = isClockwise ? currentAngle - angleRotated : currentAngle + angleRotated;
                theta += Mathf.PI/4;
                moveCoords.x = center.x + Mathf.Cos(theta) * radius;
                moveCoords.z = center.z + Mathf.Sin(theta) * radius;
                moveCoords.y = center.y;

                GetComponent<Transform>().position = moveCoords;
                // LookAt aims straight at the center, which is at the same height, so the pitch is
                // replaced afterward to keep the tilted view.
                GetComponent<Transform>().LookAt(center);
                Vector3 rot = GetComponent<Transform>().rotation.eulerAngles;
                rot.x = 35.2644f;
                GetComponent<Transform>().rotation = Quaternion.Euler(rot);

            }
        }
        else if(Input.GetKeyDown(".")) 
        {
            // This branch runs only while no turn is in progress. '.' turns anticlockwise and ','
            // turns clockwise.
            RotateCameraAnticlockwise();
        }
        else if (Input.GetKeyDown(","))
        {
            RotateCameraClockwise();
        }
	}

    void OnGUI()
    {
        GUI.skin = rotationButtonSkin1;

        if(GUI.Button(rotationRect1, string.Empty))
        {
            // A click during a turn is ignored, so a new turn cannot reset angleRotated
            // mid-rotation.
            if (!isMoving)
            {
                RotateCameraClockwise();
            }
            
        }

        GUI.skin = rotationButtonSkin2;

        if (GUI.Button(rotationRect2, string.Empty))
        {
            if (!isMoving)
            {
                RotateCameraAnticlockwise();
            }
        }
    }

    /// <summary>
    /// The start angle is read before currentPosition changes, so the arc begins at the old corner.
    /// For example, from corner 3 (3π/2), currentPosition wraps to 0 while theta rises toward 2π.
    /// Unlike the buttons and keys, this method does not check isMoving.
    /// </summary>
    public void RotateCameraAnticlockwise()
    {
        
            isMoving = true;
            isClockwise = false;
            resetAngleRotated();
            currentAngle = getAngleFromPosition();
            currentPosition++;
            if (currentPosition > 3)
            {
                currentPosition = 0;
            }
            Debug.Log("camera position " + currentPosition.ToString());
        player.setCameraPosition(currentPosition);
    }

    /// <summary>
    /// From corner 0 this records angle 0 and wraps currentPosition to 3. Theta then falls toward
    /// -π/2, which is the same point as 3π/2.
    /// </summary>
    public void RotateCameraClockwise()
    {
            isMoving = true;
            isClockwise = true;
            resetAngleRotated();
            currentAngle = getAngleFromPosition();
            currentPosition--;
            if (currentPosition < 0)
            {
                currentPosition = 3;
            }
            Debug.Log("camera position " + currentPosition.ToString());
        player.setCameraPosition(currentPosition);
    }

    private void resetAngleRotated()
    {
        angleRotated = 0;
    }

    /// <summary>
    /// A corner number outside 0..3 falls back to corner 0. All three lookups use the same order,
    /// so corner n's position, rotation and angle always match.
    /// </summary>
    private Vector3 getPositionFromPositionNo()
    {
        switch (currentPosition)
        {
            case 0:
                return pos0;
            case 1:
                return pos1;
            case 2:
                return pos2;
            case 3:
                return pos3;
            default:
                return pos0;
        }
    }
    private Vector3 getRotationFromPositionNo()
    {
        switch (currentPosition)
        {
            case 0:
                return rot0;
            case 1:
                return rot1;
            case 2:
                return rot2;
            case 3:
                return rot3;
            default:
                return rot0;
        }
    }

    private float getAngleFromPosition()
    {
        switch (currentPosition)
        {
            case 0:
                return 0;
            case 1:
                return Mathf.PI/2;
            case 2:
                return Mathf.PI;
            case 3:
                return (3*Mathf.PI)/2;
            default:
                return 0;
        }
    }
    private void setCameraOnExactPosition()
    {
        GetComponent<Transform>().position = getPositionFromPositionNo();
        Vector3 rot = getRotationFromPositionNo();
        GetComponent<Transform>().rotation = Quaternion.Euler(rot);
    }

    public int getCurrentCameraPosition()
    {
        return currentPosition;
    }

    /// <summary>
    /// Snaps straight to corner 0 with no animation and informs the Player, without changing
    /// isMoving.
    /// </summary>
    public void setCameraOnDefaultPosition()
    {
        currentPosition = 0;
        setCameraOnExactPosition();
        player.setCameraPosition(currentPosition);
    }

}
