/*
 * Fires the ball at full maxPower on press. Once Game sets pressed, the pump runs from its
 * starting offset back toward the local origin at 4 units per second, carrying the ball at its
 * ballPos child each step. It launches along the forward child when it passes the origin. The pump
 * then rests at the origin, so resetPump must restore the start offset before another shot.
 */
using UnityEngine;

public class Launcher2 : MonoBehaviour {
	private int maxPower;
	public bool pressed;
	private Vector3 top;
	private Vector3 bottom;
	private Transform pump;
	private Vector3 v;
	private Rigidbody ball;
	private Transform direction;
	private float speed = 0.0225f;
	private Game game;
	private Transform ballPos;
	private Vector3 resetPos;
	// Use this for initialization
	void Start () {
		top = new Vector3(0,0,0);
		bottom = new Vector3(0.2f,-0.2f,0);
		direction = transform.FindChild("forward");
		pump = transform.FindChild("pump");
		resetPos = pump.localPosition;
		ballPos = pump.FindChild("ballPos");
		ball = GameObject.Find("Ball").GetComponent<Rigidbody>();
		game = GameObject.Find("Game").GetComponent<Game>();
		maxPower = game.maxPower;
		
	}
	public void resetPump(){
		pump.localPosition = resetPos;
	}
	void FixedUpdate () {
		if(pressed){
			// Moves only while the pump is right of and below its origin.
			if(pump.localPosition.x>0 && pump.localPosition.y<0){
				ball.transform.position = ballPos.position;
				v = new Vector3((-Time.deltaTime*4),(Time.deltaTime*4),0);
				pump.localPosition+=v;
				if(pump.localPosition.x<0||pump.localPosition.y>0){
					pressed = false;
					ball.AddForce(direction.forward*maxPower);
					// Snapping to the origin stops further steps, so the force is applied once.
					pump.localPosition = new Vector3();
				}
			}
		}
		
	}
}
