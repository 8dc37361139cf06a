/*
 * Runs on each ball. It decides whether a throw scored and reports the ball's first floor landing.
 * A goal needs four trigger colliders in the net entered in order 1, 2, 3, 4. Entering collider 1
 * resets the sequence, and a later collider counts only if every earlier one is set. On the first
 * floor contact the ball raises BallLandedListener with the goal flag, then clears the flag. A
 * static list shared by every ball keeps at most three landed balls, and any court's
 * GameStartedEvent empties it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollisionScript : MonoBehaviour {

	public Animation _netAnimation;
	public BoxCollider _collider1;
	public BoxCollider _collider2;
	public BoxCollider _collider3;
	public BoxCollider _collider4;
	public SoundControllerScript _soundController;

	private bool _isCollideOnCollider1;
	private bool _isCollideOnCollider2;
	private bool _isCollideOnCollider3;
	private bool _isCollideOnCollider4;
	private bool isCollidedOnTheFloor;
	private bool _isGoal;
	/// <summary>
	/// prevY takes currY on collision exit, so floor contacts compare the height at this contact
	/// with the height at the previous one.
	/// </summary>
	private float prevY;
	private float currY;

	public delegate void BallLandedDelegate(bool withGoal);
	public static event BallLandedDelegate BallLandedListener;

	private static List<GameObject> _ballContainer = new List<GameObject>();

	private void GameStarted() {
		_ballContainer = new List<GameObject>();
	}

	void OnEnable() {
		Court1Controller.GameStartedEvent += GameStarted;
		Court2Controller.GameStartedEvent += GameStarted;
		Court3Controller.GameStartedEvent += GameStarted;
		Court4Controller.GameStartedEvent += GameStarted;
		Court5Controller.GameStartedEvent += GameStarted;
		Court6Controller.GameStartedEvent += GameStarted;
	}
	
	void OnDisable() {
		Court1Controller.GameStartedEvent -= GameStarted;
		Court2Controller.GameStartedEvent -= GameStarted;
		Court3Controller.GameStartedEvent -= GameStarted;
		Court4Controller.GameStartedEvent -= GameStarted;
		Court5Controller.GameStartedEvent -= GameStarted;
		Court6Controller.GameStartedEvent -= GameStarted;
	}

	void Start () {
		Debug.Log ("Game Started");
		prevY = transform.localPosition.y;
		currY = transform.localPosition.y;
	}
	
	void Update () {
	}

	void OnCollisionExit(Collision coll) {
		prevY = currY;
	}

	void OnCollisionEnter(Collision coll) {
		currY = transform.localPosition.y;

		if (coll.collider.gameObject.tag == "RimBoard") {
			_soundController.PlaySoundHitAtRim();
		}
		
		if (coll.collider.gameObject.tag == "Rim") {
			_soundController.PlaySoundHitAtRim();
		}

		if (coll.collider.gameObject.tag == "Floor") {
			// For example, a ball that left the rim at 3.0 and reaches the floor at 0.1 gives 2.9,
			// so the bounce sound plays. Two contacts whose heights differ by 0.01 stay silent.
			float diff = Mathf.Abs(prevY - currY);

			if (diff > 0.02f) {
				_soundController.PlaySoundBallHitAtGround();
			}

			// Later floor contacts only play the bounce sound, so each ball reports its landing
			// once.
			if (isCollidedOnTheFloor) {
				return;
			}
		}

		if (coll.collider.gameObject.tag == "Floor") {

			//Prevent too many balls on the court
			if (_ballContainer.Count >= 3) {
				_ballContainer[0].gameObject.SetActive(false);
				_ballContainer.RemoveAt(0);
			}

			isCollidedOnTheFloor = true;
			_ballContainer.Add(gameObject);
			Debug.Log("Party on the floor");

			if (BallLandedListener != null) {
				BallLandedListener(_isGoal);
			}		
			
			_isGoal = false;
		}
	}

	void OnTriggerEnter(Collider coll) {
		if (coll == _collider1) {
			Debug.Log("First Collider");
			_isCollideOnCollider1 = true;
			_isCollideOnCollider2 = false;
			_isCollideOnCollider3 = false;
			_isCollideOnCollider4 = false;
		} else if (coll == _collider2) {
			_soundController.PlaySoundBallInNet();
			_netAnimation.Play();
			if (_isCollideOnCollider1) {
				Debug.Log("Second Collider");
				_isCollideOnCollider2 = true;
				_isCollideOnCollider3 = false;
				_isCollideOnCollider4 = false;
			}
		} else if (coll == _collider3) {
			_soundController.PlaySoundBallInNet();
			_netAnimation.Play();
			if (_isCollideOnCollider1 && _isCollideOnCollider2) {
				Debug.Log("Third Collider");
				_isCollideOnCollider3 = true;
				_isCollideOnCollider4 = false;
			}
		} else if (coll == _collider4) {
			_soundController.PlaySoundBallInNet();
			_netAnimation.Play();
			if (_isCollideOnCollider1 && _isCollideOnCollider2 && _isCollideOnCollider3) {
				Debug.Log("Fourth Collider");
				_isCollideOnCollider4 = true;
			}
		}
		
		// Resets the sequence as soon as collider 4 completes it, so one pass through the net
		// counts as one goal.
		if (_isCollideOnCollider4) {
			_netAnimation.Play();
			Debug.Log("GOALLLLLL!!!!");
			_soundController.PlaySoundBallInNet();
			_isGoal = true;
			_isCollideOnCollider1 = false;
			_isCollideOnCollider2 = false;
			_isCollideOnCollider3 = false;
			_isCollideOnCollider4 = false;
		}
	}
}
