/*
 * Touch-driven on-screen steering wheel that sets the boat's yaw rate. A finger that starts a
 * touch inside the wheel rectangle turns the wheel by how far its angle from the wheel centre
 * changes, clamped to ±maximumAngle. Once released, the wheel returns to zero at wheelFreeSpeed.
 * Every frame while enabled, the angle is copied to the wheel model's roll and turned into the
 * boat's angular velocity.
 */
using System;
using UnityEngine;

[Serializable]
public class steeringWheel : MonoBehaviour
{
	public float maximumAngle = 500f;

	public float wheelSize = 256f;

	public Vector2 deltaPivot = Vector2.zero;

	public float wheelFreeSpeed = 200f;

	public Texture2D wheelTexture;

	private float wheelAngle;

	[NonSerialized]
	public static bool scriptEnabled = true;

	private bool wheelBeingHeld;

	private Rect wheelPosition;

	private Vector2 wheelCenter;

	private float wheelTempAngle;

	private int touchId = -1;

	private GameObject captainBoat;

	private GameObject timoneCamera;

	public virtual void Start()
	{
		captainBoat = GameObject.FindWithTag("CaptainBoat");
		timoneCamera = GameObject.FindWithTag("timone_camera");
		wheelBeingHeld = false;
		// Rect is in GUI coordinates with y down. Its top edge sits at half the wheel size above
		// the bottom of the screen. On a 1024x768 screen with size 256, it is x 384, y 640.
		wheelPosition = new Rect(Screen.width / 2 - wheelSize / 2f, Screen.height - wheelSize / 2f, wheelSize, wheelSize);
		// Converted to touch coordinates with y up, the centre works out to y = 0, on the bottom
		// edge. The example gives (512, 0).
		wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);
		wheelAngle = 0f;
	}

	public virtual float GetAngle()
	{
		return wheelAngle;
	}

	public virtual void Update()
	{
        if (scriptEnabled)
        {
            timoneCamera.transform.localEulerAngles = new Vector3(0f, 0f, wheelAngle);
            if (!captainBoat.rigidbody.isKinematic)
                captainBoat.transform.rigidbody.angularVelocity = -1f * captainBoat.rigidbody.transform.TransformDirection(new Vector3(0f, wheelAngle * 0.0075f, 0f));
			if (wheelBeingHeld)
			{
				Vector2 touchPosition = default(Vector2);
				foreach (Touch touch in Input.touches)
				{
					if (touch.fingerId == touchId)
					{
						touchPosition = touch.position;
						if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						{
							wheelBeingHeld = false;
						}
					}
				}
				// Vector2.Angle is unsigned (0..180), so which side of the centre the finger is on
				// decides the direction of the change. Touches within 20 pixels of the centre are
				// ignored.
				float wheelNewAngle = Vector2.Angle(Vector2.up, touchPosition - wheelCenter);
				if (Vector2.Distance(touchPosition, wheelCenter) > 20f)
				{
					if (touchPosition.x > wheelCenter.x)
					{
						wheelAngle -= wheelNewAngle - wheelTempAngle;
					}
					else
					{
						wheelAngle += wheelNewAngle - wheelTempAngle;
					}
				}
				if (wheelAngle > maximumAngle)
				{
					wheelAngle = maximumAngle;
				}
				else if (wheelAngle < -maximumAngle)
				{
					wheelAngle = -maximumAngle;
				}
				wheelTempAngle = wheelNewAngle;
			}
			else
			{
				foreach (Touch touch in Input.touches)
				{
					if (touch.phase != TouchPhase.Began)
					{
						continue;
					}
					// Touch y is flipped to match the GUI-space rectangle before testing.
					if (wheelPosition.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
					{
						wheelBeingHeld = true;
						wheelTempAngle = Vector2.Angle(Vector2.up, touch.position - wheelCenter);
						touchId = touch.fingerId;
					}
				}
				if (!Mathf.Approximately(0f, wheelAngle))
				{
					// At 200 degrees per second and a 0.02 second frame, the wheel returns 4
					// degrees per frame. When less than one step is left, it snaps to exactly 0 so
					// it does not overshoot.
					float angularAmount = wheelFreeSpeed * Time.deltaTime;
					if (Mathf.Abs(angularAmount) > Mathf.Abs(wheelAngle))
					{
						wheelAngle = 0f;
					}
					else if (wheelAngle > 0f)
					{
						wheelAngle -= angularAmount;
					}
					else
					{
						wheelAngle += angularAmount;
					}
				}
			}
		}
	}

	public virtual void OnGUI()
	{
	}

	public virtual void Main()
	{
	}
}
