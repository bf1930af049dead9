/*
 * Swings a handle and drives a pump inside it. While move is set, Update turns the handle toward
 * limit2 with its sound playing. Separately, while pressed is set, the pump slides back. Once
 * pressed is clear, the pump returns and pushes the Ball along the forward child, with a force
 * scaled by how far it was drawn. Game supplies maxPower in Start and is told through ButtonLifted
 * when the pump bottoms out.
 */
using UnityEngine;

public class Arm : MonoBehaviour {
	
	public float spinspeed;
	public bool move;
	private Transform arm;
	public float limit2;
	private float limit1=0;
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
	
	// Use this for initialization
	void Start () {
		arm = transform.FindChild("handle");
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
	
	/// <summary>
	/// Halts the swing and the sound, and snaps the handle back to zero rotation.
	/// </summary>
	public void resetArm()
	{
		move = false;
		GetComponent<AudioSource>().Stop();
		arm.localEulerAngles = new Vector3(0, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {
		if(move)
		{
			if(!GetComponent<AudioSource>().isPlaying)
			GetComponent<AudioSource>().Play();
			spinv.z = Time.deltaTime * spinspeed;
			arm.Rotate(spinv);
			if(clockwise)
			{
				// localEulerAngles.z is read back in the 0 to 360 range, so limit2 is compared in
				// that range.
				if(arm.localEulerAngles.z > limit2){
					move = false;
					GetComponent<AudioSource>().Stop();
				}
			}
			else if(!clockwise)
			{
				if(arm.localEulerAngles.z < limit2){
					move = false;
					GetComponent<AudioSource>().Stop();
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
				// At 0.045 units per second, a full draw to -0.4 takes about 8.9 s, and reaching
				// it ends the press as if the button had been lifted.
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
					// Taken once, on the first frame of the return: a pump at -0.2 gives 0.5, so
					// with maxPower 6 the push is 3 along the unit forward vector.
					percentage = pump.localPosition.x/bottom.x;
					recorded = true;
				}
				v.x = Time.deltaTime * 4;
				v.y = 0;
				v.z = 0;
				pump.localPosition += v;
				if(pump.localPosition.x > 0)
				{
					// Fires only once per return, because snapping the pump to 0 ends this branch.
					ball.AddForce(direction.forward * (maxPower * percentage));
					pump.localPosition = new Vector3(0, 0, 0);
				}
			}
			
		}
	}
}
