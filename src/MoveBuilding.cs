/*
 * Slides the object left in world space at 5 units per second until its x reaches the target that
 * movingOn or movingOut set. After moving out, it jumps back to just past the right edge of the
 * main camera's view.
 */
using UnityEngine;

public class MoveBuilding : MonoBehaviour {

	public float x_position;

	public bool move_on;
	public bool move_out;

	void Start () {
	
	}

	void Update () {
		if(move_on){
	
			if(transform.position.x >x_position){
				transform.Translate(Vector3.left * 5.0f * Time.deltaTime, Space.World);
			}else{
				move_on=false;
			}
		}

		if(move_out){
			if(transform.position.x >x_position){
				transform.Translate(Vector3.left * 5.0f * Time.deltaTime, Space.World);
			}else{
				move_out = false;
				moveTofirst();
			}
		}


	}

	public void movingOut(bool val,float x){
		x_position = x;
		move_out = val;
	}

	public void movingOn(bool val,float x){
		x_position = x;
		move_on = val;
	}

	private void moveTofirst(){

		// Viewport x 1.75 is three quarters of a view width beyond the right edge, at depth 10
		// from the camera; y and z are kept.
		transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(1.75f, 0f, 10f)).x,transform.position.y,transform.position.z);
	}
}
