/*
 * Spins the circle child and works its pump as a charge-and-release launcher. While pressed, the
 * pump slides out at 0.0225 units per second; on reaching 0.22 it clears pressed and calls
 * game.ButtonLifted. After release, the pulled fraction is recorded once and the pump returns at 4
 * units per second. On passing zero, the ball is pushed along forward by maxPower times that
 * fraction.
 */
using UnityEngine;

public class Spinner : MonoBehaviour {
	public float spinspeed;
	
	private Vector3 spinv = new Vector3();
	private Transform circle;
	
	private int maxPower;
	
	public bool pressed = false;
	private Vector3 top;
	private Vector3 bottom;
	
	private Transform pump;
	
	private float speed = 0.0225f;
	
	private Vector3 v;
	
	Rigidbody ball;
	
	Transform direction;
	
	private float percentage;
	
	private bool recorded;
	
	private Game game;
	
	// Use this for initialization
	void Start () {
		circle = transform.FindChild("circle");
		
		top = new Vector3(0,0,0);
		bottom = new Vector3(0.22f,0,0);
		
		direction = transform.FindChild("circle/forward").transform;
		pump = transform.FindChild("circle/pump");
	
		ball = GameObject.Find("Ball").GetComponent<Rigidbody>();
		
		game = GameObject.Find("Game").GetComponent<Game>();
		
		maxPower = game.maxPower;
	}
	
	// Update is called once per frame
	void Update () {
		spinv.z = Time.deltaTime * spinspeed;
		circle.Rotate ( spinv );
		
		if(pressed){
			if(pump.localPosition.x < bottom.x) {
				if(recorded){
					recorded = false;
				}
				
				v = new Vector3(Time.deltaTime * speed,0,0);
				pump.localPosition += v;
				
				if(pump.localPosition.x > bottom.x){
					pressed = false;
					game.ButtonLifted();
				}
			
			}
		}
		else{
			if(pump.localPosition.x > 0) {
				
				if(!recorded){
					// Releasing at x = 0.11 gives 0.11 / 0.22 = 0.5, so the ball gets half of
					// maxPower.
					percentage = pump.localPosition.x / bottom.x;
					recorded = true;
				}
				
				v = new Vector3(-Time.deltaTime * 4,0,0);
				pump.localPosition += v;

				if(pump.localPosition.x < 0){
					ball.AddForce(direction.forward * (maxPower * percentage));
					pump.localPosition = new Vector3(0,0,0);
				}
			
			}
		}
	}
}
