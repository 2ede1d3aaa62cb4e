/*
 * Turns touch drags on an on-screen wheel into a clamped steering angle, with `scriptEnabled` as
 * one static switch shared by all instances. Each frame, that angle rolls a tagged camera object
 * around its Z axis. Unless the boat's rigidbody is kinematic, it also sets the boat's angular
 * velocity. `Start` must run before `Update`, because it looks up the tagged objects and builds
 * the wheel rectangle and center from the screen size. `Update` either follows one held finger by
 * its `fingerId`, or waits for a new touch inside the rectangle while easing the angle back to
 * zero.
 */
using UnityEngine;

[System.Serializable]
public class steeringWheel2 : MonoBehaviour
{
    [System.NonSerialized]
    public static bool scriptEnabled = true;

    public float maximumAngle = 500.0f;
    public float wheelSize = 256.0f;
    public Vector2 deltaPivot = Vector2.zero;
    public float wheelFreeSpeed = 200.0f;
    public Texture2D wheelTexture;

    private float wheelAngle;
    private bool wheelBeingHeld;
    private Rect wheelPosition;
    private Vector2 wheelCenter;
    private float wheelTempAngle;

    private int touchId = -1;

    private GameObject captainBoat;
    private GameObject timoneCamera;

    virtual public void Start()
    {
        captainBoat = GameObject.FindWithTag("CaptainBoat");
        timoneCamera = GameObject.FindWithTag("timone_camera2");

        // This overrides the inspector value with half the screen width, using integer division: a
        // 1024 pixel wide screen gives 512.
        wheelSize = Screen.width / 2;

        wheelBeingHeld = false;

        // The rectangle is in GUI coordinates, with y growing downward, and only its top half lies
        // on screen. At 1024x768 it is x 256, y 512, 512 by 512.
        wheelPosition = new Rect(Screen.width / 2 - wheelSize / 2, Screen.height - wheelSize / 2, wheelSize, wheelSize);
        // The center is converted to touch coordinates, with y growing upward. At 1024x768 this
        // gives (512, 0), on the bottom edge of the screen.
        wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);

        wheelAngle = 0;
    }

    virtual public float GetAngle()
    {
        return wheelAngle;
    }

    virtual public void Update()
    {
        if (!scriptEnabled)
            return;

        //Detección: el cálculo del ángulo proporcional de giro
        timoneCamera.transform.localEulerAngles = new Vector3(0, 0, wheelAngle);

        // The local Y axis is scaled by 0.005 and turned into world space, then negated. A wheel
        // angle of 100 gives 0.5 radians per second the other way.
        if (!captainBoat.rigidbody.isKinematic)
            captainBoat.transform.rigidbody.angularVelocity = (-1) * captainBoat.rigidbody.transform.TransformDirection(new Vector3(0, wheelAngle * 0.005f, 0));

        if (wheelBeingHeld)
        {
            Vector2 touchPos = new Vector2();
            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId == touchId)
                {
                    touchPos = touch.position;

                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                        wheelBeingHeld = false;
                }
            }

            // `Vector2.Angle` is unsigned (0 to 180), so the branch below uses the side of the
            // center to pick the sign.
            float wheelNewAngle = Vector2.Angle(Vector2.up, touchPos - wheelCenter);

            // Within 20 pixels of the center the angle is left unchanged. On the right side, a
            // finger moving from 30 to 50 degrees off vertical lowers `wheelAngle` by 20.
            if (Vector2.Distance(touchPos, wheelCenter) > 20.0f)
                if (touchPos.x > wheelCenter.x)
                    wheelAngle = wheelAngle - (wheelNewAngle - wheelTempAngle);
                else
                    wheelAngle = wheelAngle + (wheelNewAngle - wheelTempAngle);

            if (wheelAngle > maximumAngle)
                wheelAngle = maximumAngle;
            else if (wheelAngle < -maximumAngle)
                wheelAngle = -maximumAngle;

            // This is saved even inside the dead zone, so the next frame measures only new
            // movement.
            wheelTempAngle = wheelNewAngle;
        }
        else
        {
            foreach (Touch touch in Input.touches)
                if (touch.phase == TouchPhase.Began)
                    if (wheelPosition.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
                    {
                        wheelBeingHeld = true;
                        wheelTempAngle = Vector2.Angle(Vector2.up, touch.position - wheelCenter);
                        touchId = touch.fingerId;
                    }

            // With the wheel released, it returns toward zero at `wheelFreeSpeed` degrees per
            // second. At 200 and 0.02 s per frame, each step is 4. It snaps to 0 once a step would
            // overshoot.
            if (!Mathf.Approximately(0, wheelAngle))
            {
                float angluarAmount = wheelFreeSpeed * Time.deltaTime;

                if (Mathf.Abs(angluarAmount) > Mathf.Abs(wheelAngle))
                    wheelAngle = 0;
                else
                    if (wheelAngle > 0)
                        wheelAngle -= angluarAmount;
                    else
                        wheelAngle += angluarAmount;
            }
        }
    }

    virtual public void OnGUI()
    {
    }

    virtual public void Main()
    {
    }
}
