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

	/// <summary>
	/// Static switch shared by all instances, so tilt steering can turn the wheel off from another
	/// script.
	/// </summary>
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
		// Horizontally centred; the top sits half a wheel above the screen bottom, so only the
		// upper half shows. Coordinates are GUI space, with y measured downward.
		wheelPosition = new UnityEngine.Rect(Screen.width / 2 - wheelSize / 2f, (float)Screen.height - wheelSize / 2f, wheelSize, wheelSize);
		// The centre is converted back to touch space, with y measured upward, so it can be
		// compared directly with touch positions.
		wheelCenter = new UnityEngine.Vector2(wheelPosition.x + wheelPosition.width * 0.5f, (float)Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);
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
				Vector2 vector = default(Vector2);
				Touch[] touches = Input.touches;
				foreach (Touch val in touches)
				{
					if (val.fingerId == touchId)
					{
						vector = val.position;
						if (val.phase == UnityEngine.TouchPhase.Ended || val.phase == UnityEngine.TouchPhase.Canceled)
						{
							wheelBeingHeld = false;
						}
					}
				}
				// Vector2.Angle is unsigned, 0..180 from straight up, so the side of the centre
				// decides the turn direction.
				float num = Vector2.Angle(Vector2.up, vector - wheelCenter);
				// Touches within 20 pixels of the centre are ignored, where the angle changes
				// wildly.
				if (!(Vector2.Distance(vector, wheelCenter) <= 20f))
				{
					if (vector.x > wheelCenter.x)
					{
						wheelAngle -= num - wheelTempAngle;
					}
					else
					{
						wheelAngle += num - wheelTempAngle;
					}
				}
				if (!(wheelAngle <= maximumAngle))
				{
					wheelAngle = maximumAngle;
				}
				else if (!(wheelAngle >= 0f - maximumAngle))
				{
					wheelAngle = 0f - maximumAngle;
				}
				// Stored so the next frame applies only the change in angle, letting the wheel
				// wind past one turn up to the clamp.
				wheelTempAngle = num;
			}
			else
			{
				Touch[] touches2 = Input.touches;
				foreach (Touch val2 in touches2)
				{
					if (val2.phase != UnityEngine.TouchPhase.Began)
					{
						continue;
					}
					// The touch y is flipped into GUI space to test against wheelPosition.
					if (wheelPosition.Contains(new Vector2(val2.position.x, (float)Screen.height - val2.position.y)))
					{
						wheelBeingHeld = true;
						wheelTempAngle = Vector2.Angle(Vector2.up, val2.position - wheelCenter);
						touchId = val2.fingerId;
					}
				}
				if (!Mathf.Approximately(0f, wheelAngle))
				{
					float num2 = wheelFreeSpeed * Time.deltaTime;
					// Snaps to zero when one frame's return step would overshoot, so the wheel
					// never oscillates around centre.
					if (!(Mathf.Abs(num2) <= Mathf.Abs(wheelAngle)))
					{
						wheelAngle = 0f;
					}
					else if (!(wheelAngle <= 0f))
					{
						wheelAngle -= num2;
					}
					else
					{
						wheelAngle += num2;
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
