/*
 * Charges and fires a diagonal pump shot. While pressed, FixedUpdate slides the pump from its
 * local origin toward bottom (0.2, -0.2). On release it stores how far the pump travelled and runs
 * it back at 4 units per second. When the pump passes the origin, the ball is pushed along the
 * forward child with that share of maxPower. Reaching bottom ends the press and calls
 * Game.ButtonLifted, which releases the ball.
 */
using UnityEngine;

public class Launcher : MonoBehaviour {
	private int maxPower;
	public bool pressed;
	private Vector3 top;
	private Vector3 bottom;
	private Transform pump;
	private Vector3 v;
	private Rigidbody ball;
	private Transform direction;
	/// <summary>
	/// At 0.0225 units per second, a full pull of 0.2 takes about 8.9 seconds.
	/// </summary>
	private float speed = 0.0225f;
	private float percentage;
	private bool recorded;
	private Game game;
	// Use this for initialization
	void Start () {
		top = new Vector3(0,0,0);
		bottom = new Vector3(0.2f,-0.2f,0);
		direction = transform.FindChild("forward");
		pump = transform.FindChild("pump");
		ball = GameObject.Find("Ball").GetComponent<Rigidbody>();
		game = GameObject.Find("Game").GetComponent<Game>();
		maxPower = game.maxPower;
		
	}
	void FixedUpdate () {
		if(pressed){ //Moving Down
			if(pump.localPosition.x<bottom.x && pump.localPosition.y>bottom.y){
				// Clearing recorded lets the next release capture a fresh share.
				if(recorded){
					recorded=false;
				}
				v = new Vector3((Time.deltaTime*speed),(-Time.deltaTime*speed),0);
				pump.localPosition+=v;
				if(pump.localPosition.x>bottom.x||pump.localPosition.y<bottom.y){
					pressed = false;
					game.ButtonLifted();
				}
			}
		}else{ //Moving UP
			if(pump.localPosition.x>0 && pump.localPosition.y<0){
				if(!recorded){
					// Example: released at x = 0.1 gives 0.1 / 0.2 = 0.5, half of maxPower.
					percentage = pump.localPosition.x/bottom.x;
					recorded = true;
				}
				v = new Vector3((-Time.deltaTime*4),(Time.deltaTime*4),0);
					pump.localPosition+=v;
				if(pump.localPosition.x<0||pump.localPosition.y>0){
					ball.AddForce(direction.forward*(maxPower*percentage));
					// Snapping to the origin ends the return, so the force is applied once per
					// shot.
					pump.localPosition = new Vector3();
				}
			}
		}
		// Move down while movePressed
		
		//move up while buttonReleased
	}
}
