/*
 * A trigger volume that, in tutorial mode, raises one of two static events on every second entry.
 * OnTriggerTutorialPoint is raised when the object is tagged "TutorialPoint", and
 * OnTriggerTutorialPassPoint otherwise. Its rigidbody is kept awake from Start onward.
 */
using UnityEngine;

public class TutorialPointScript : MonoBehaviour
{
	public delegate void TriggerTutorial();
	public static event TriggerTutorial OnTriggerTutorialPoint;
	public static event TriggerTutorial OnTriggerTutorialPassPoint;

	Rigidbody rigibody;
	int collisionCount;

	void Start()
	{
		rigibody = GetComponent<Rigidbody>();
		if (rigibody.IsSleeping())
		{
			rigibody.WakeUp();
		}
	}

	void Update()
	{
		if (rigibody.IsSleeping())
		{
			rigibody.WakeUp();
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (GameManager.Instance.playMode == GameManager.PlayMode.PlayModeTutorial)
		{
			// The first entry only counts; the second raises the event and resets the count.
			if (collisionCount >= 1)
			{
				collisionCount = 0;

				if (gameObject.tag == "TutorialPoint")
				{
					OnTriggerTutorialPoint();
				}
				else
				{
					OnTriggerTutorialPassPoint();
				}
			}
			else
			{
				collisionCount++;
			}
		}
	}
}
