/*
 * Swings a handle back and forth without pause between its starting angle and limit2, and runs the
 * same pump as Arm. Holding pressed draws the pump back toward -0.4. Clearing it returns the pump
 * and pushes the Ball along the forward child with maxPower times the fraction drawn. Game
 * supplies maxPower and is told through ButtonLifted when the pump bottoms out.
 */
using UnityEngine;

public class Arm2 : MonoBehaviour {
	public float spinspeed;
	public float limit2;
	private Transform arm;
	private float limit1;
	public bool clockwise;
	private Vector3 spinv = new Vector3();
	private float speed = 0.045f;
	private int maxPower = 6;
	public bool pressed;
	private Vector3 top = new Vector3();
	private Vector3 bottom = new Vector3();
	private Transform pump;
	private Vector3 v = new Vector3();
	private Rigidbody ball;
	private Transform direction;
	private float percentage;
	private bool recorded;
	private Game game;
	private bool to;
	
	// Use this for initialization
	void Start () {
		arm = transform.FindChild("handle");
		to = true;
		// The start angle becomes the return limit, so the placed pose in the scene sets one end
		// of the swing.
		limit1 = arm.localEulerAngles.z;
		top.x = 0;
		top.y = 0;
		top.z = 0;
		bottom.x = -0.4f;
		bottom.y = 0;
		bottom.z = 0;
		direction = transform.FindChild("handle/cube/forward").transform;
		pump = transform.FindChild("handle/cube/pump");
		ball = GameObject.Find("Ball").GetComponent<Rigidbody>();
		game = GameObject.Find("Game").GetComponent<Game>();
		maxPower = game.maxPower;
	}
	
	// Update is called once per frame
	void Update () {
		if(to)
		{
			spinv.z = Time.deltaTime * spinspeed;
			arm.Rotate(spinv);
			if(clockwise)
			{
				// Mathf.DeltaAngle gives the signed shortest difference in -180 to 180, so
				// wrapping past 360 doesn't upset the test: limit2 10 and z 350 give -20.
				if(Mathf.DeltaAngle(limit2, arm.localEulerAngles.z) > 0){
					to = false;
				}
			}
			else if(!clockwise)
			{
				if(Mathf.DeltaAngle(limit2, arm.localEulerAngles.z) < 0){
					to = false;
				}
			}
		}
		else
		{
			// The return leg uses the negated speed and the opposite-signed test against limit1.
			spinv.z = Time.deltaTime * (-spinspeed);
			arm.Rotate(spinv);
			if(clockwise){
				if(Mathf.DeltaAngle(limit1, arm.localEulerAngles.z) < 0){
					to = true;
				}
			}
			else if(!clockwise)
			{
				if(Mathf.DeltaAngle(limit1, arm.localEulerAngles.z) > 0){
					to = true;
				}
			}
		}
		if(pressed)
		{
			if(pump.localPosition.x > bottom.x)
			{
				if(recorded)
				{
					recorded = false;
				}
				v.x = Time.deltaTime * speed;
				v.y = 0;
				v.z = 0;
				pump.localPosition -= v;
				if(pump.localPosition.x < bottom.x)
				{
					pressed = false;
					game.ButtonLifted();
				}
			}
		}
		else if(!pressed)
		{
			if(pump.localPosition.x < 0)
			{
				if(!recorded)
				{
					// Recorded once per release: a pump at -0.1 of -0.4 gives 0.25 of maxPower.
					percentage = pump.localPosition.x/bottom.x;
					recorded = true;
				}
				v.x = Time.deltaTime * 4;
				v.y = 0;
				v.z = 0;
				pump.localPosition += v;
				if(pump.localPosition.x > 0)
				{
					ball.AddForce(direction.forward * (maxPower * percentage));
					pump.localPosition = new Vector3(0, 0, 0);
				}
			}
		}
	}
}
