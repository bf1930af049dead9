/*
 * Charges and fires a straight pump shot along local x. While pressed, the pump slides toward
 * bottom x = 0.25. On release it records x / 0.25 once and returns at 4 units per second. When it
 * passes the origin, the ball is pushed along the forward child with that share of maxPower.
 * Reaching bottom ends the press and calls Game.ButtonLifted to release the ball.
 */
using UnityEngine;

public class Launcher4 : MonoBehaviour {
	private int maxPower;
	public bool pressed;
	private Vector3 top;
	private Vector3 bottom;
	private Transform pump;
	private Vector3 v;
	private Rigidbody ball;
	private Transform direction;
	/// <summary>
	/// At 0.0275 units per second, a full 0.25 pull takes about 9.1 seconds.
	/// </summary>
	private float speed = 0.0275f;
	private float percentage;
	private bool recorded;
	private Game game;
	// Use this for initialization
	void Start () {
		top = new Vector3(0,0,0);
		bottom = new Vector3(0.25f,0,0);
		direction = transform.FindChild("forward");
		pump = transform.FindChild("pump");
		ball = GameObject.Find("Ball").GetComponent<Rigidbody>();
		game = GameObject.Find("Game").GetComponent<Game>();
		maxPower = game.maxPower;
		
	}
	void FixedUpdate () {
		if(pressed){ //Moving Down
			if(pump.localPosition.x<bottom.x){
				// Clearing recorded lets the next release capture a fresh share.
				if(recorded){
					recorded=false;
				}
				v = new Vector3((Time.deltaTime*speed),0,0);
				pump.localPosition+=v;
				if(pump.localPosition.x>bottom.x){
					pressed = false;
					game.ButtonLifted();
				}
			}
		}else{ //Moving UP
			if(pump.localPosition.x>0){
				if(!recorded){
					// Example: released at x = 0.2 gives 0.8 of maxPower.
					percentage = pump.localPosition.x/bottom.x;
					recorded = true;
				}
				v = new Vector3((-Time.deltaTime*4),0,0);
					pump.localPosition+=v;
				if(pump.localPosition.x<0){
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
