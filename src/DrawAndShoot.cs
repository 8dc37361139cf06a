/*
 * Launches the ball by how far it has been dragged: Start records the rest position, and
 * BallReleased pushes the rigidbody opposite to its offset in y and z.
 */
using UnityEngine;

public class DrawAndShoot : MonoBehaviour {
	const string SIGNATURE = " [DrawAndShoot]";
	const float FORCE = 300;
	public Texture _trajactoryImage;
	
	private Vector3 _initialPosition = new Vector3();
	private Vector3 _currentPosition = new Vector3(); 
	
	void Start () {
		_initialPosition = rigidbody.transform.position;
		
	}
	void Update(){
		_currentPosition = rigidbody.transform.position;
		if(Input.GetMouseButton(0)){
			float valueY = (_currentPosition.y - _initialPosition.y);
			float valueZ = (_currentPosition.z - _initialPosition.z);
		}
	}
	
	
	public void BallReleased(float passingValue) {
		Debug.Log("Ball released"+SIGNATURE);
		_currentPosition = rigidbody.transform.position;
		float valueY = (_currentPosition.y - _initialPosition.y);
		float valueZ = (_currentPosition.z - _initialPosition.z);
		
		// The force is the negated offset times 300. A ball moved 0.5 up and 1 toward negative z
		// gives a force of (0, -150, 300).
		rigidbody.AddForce(0,-valueY*FORCE,-valueZ*FORCE);
		
	}
	
	
	
}
