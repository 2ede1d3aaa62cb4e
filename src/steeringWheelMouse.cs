/*
 * Drives the same steering angle from the mouse instead of touches, at half the turning rate of
 * the touch version. Pressing the left button inside the wheel rectangle starts the
 * `DraggingMouse` coroutine. That coroutine updates the angle once per frame until the button is
 * released, then clears `wheelBeingHeld`. While that flag is clear, `Update` eases the angle back
 * to zero. The static `gUIlast.cameraView` value picks which of two tagged camera objects shows
 * the rotation.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class steeringWheelMouse : MonoBehaviour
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

    private GameObject captainBoat;
    private GameObject timoneCamera;
    private GameObject timoneCamera2;

    private gUIlast scriptGUI;


    virtual public void Start()
    {
        captainBoat = GameObject.FindWithTag("CaptainBoat");
        timoneCamera = GameObject.FindWithTag("timone_camera");
        scriptGUI = (gUIlast)captainBoat.GetComponent("gUIlast");
        wheelSize = Screen.width / 2;
        timoneCamera2 = GameObject.FindWithTag("timone_camera2");

        wheelBeingHeld = false;

        // Same layout as the touch wheel: at 1024x768 the rectangle is x 256, y 512, 512 by 512,
        // and the center is (512, 0) in mouse coordinates.
        wheelPosition = new Rect(Screen.width / 2 - wheelSize / 2, Screen.height - wheelSize / 2, wheelSize, wheelSize);
        wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);

        wheelAngle = 0;

        Debug.Log("SCREEN DIMENSIONS:(" + Screen.width + "," + Screen.height + ")");
    }

    virtual public float GetAngle()
    {
        return wheelAngle;
    }

    virtual public void Update()
    {
        if (!scriptEnabled)
            return;

        // The "3PV" view rotates the `timone_camera` object; any other value rotates
        // `timone_camera2`.
        if (gUIlast.cameraView == "3PV")
            timoneCamera.transform.localEulerAngles = new Vector3(0, 0, wheelAngle);
        else
            timoneCamera2.transform.localEulerAngles = new Vector3(0, 0, wheelAngle);

        // The factor is 0.0025, so a wheel angle of 100 gives 0.25 radians per second.
        if (!captainBoat.rigidbody.isKinematic)
            captainBoat.transform.rigidbody.angularVelocity = (-1) * captainBoat.rigidbody.transform.TransformDirection(new Vector3(0, wheelAngle * 0.0025f, 0));

        if (Input.GetMouseButtonDown(0))
        {
            // Mouse y is flipped into GUI coordinates to test against the rectangle.
            if (wheelPosition.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
            {
                // The center is cast to `Vector3` with z 0, so the mouse position's z does not
                // change the angle.
                wheelTempAngle = Vector2.Angle(Vector2.up, Input.mousePosition - (Vector3)wheelCenter);
                wheelBeingHeld = true;

                // `StartCoroutine` runs the loop's first pass right away. Returning skips the
                // easing below for this frame.
                StartCoroutine("DraggingMouse");
                return;
            }
        }

        // Easing waits until the coroutine has cleared `wheelBeingHeld` on release.
        if (!wheelBeingHeld && !Mathf.Approximately(0, wheelAngle))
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

    virtual public IEnumerator DraggingMouse()
    {
        // `yield return null` below resumes the loop once per frame for as long as the button
        // stays down.
        while (Input.GetMouseButton(0))
        {
            float wheelNewAngle = Vector2.Angle(Vector2.up, Input.mousePosition - (Vector3)wheelCenter);

            // Inside 20 pixels of the center the angle holds. Outside, the side of the center
            // decides whether the change is added or subtracted.
            if (Vector2.Distance(Input.mousePosition, wheelCenter) > 20.0f)
                if (Input.mousePosition.x > wheelCenter.x)
                    wheelAngle = wheelAngle - (wheelNewAngle - wheelTempAngle);
                else
                    wheelAngle = wheelAngle + (wheelNewAngle - wheelTempAngle);

            if (wheelAngle > maximumAngle)
                wheelAngle = maximumAngle;
            else if (wheelAngle < -maximumAngle)
                wheelAngle = -maximumAngle;

            wheelTempAngle = wheelNewAngle;

            yield return null;
        }

        // This is cleared only after release, which lets `Update` resume easing on later frames.
        wheelBeingHeld = false;

    }

    virtual public void OnGUI()
    {
    }

    virtual public void Main()
    {
    }
}
