using UnityEngine;

/// <summary>
/// Pump launcher on a lift that rises by limit while move is set; holding pressed draws the pump
/// back, and releasing fires the ball.
/// </summary>
public class Lift : MonoBehaviour {
	
	public float liftspeed;
	public float limit;
	public bool move;
	private Vector3 start;
	private Vector3 rise = new Vector3();
	private float speed = 0.045f;
	private int maxPower = 6;
	public bool pressed;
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
		start = transform.localPosition;
		bottom.x = -0.4f;
		bottom.y = 0;
		bottom.z = 0;
		direction = transform.FindChild("forward");
		pump = transform.FindChild("pump");
		ball = GameObject.Find("Ball").GetComponent<Rigidbody>();
		game = GameObject.Find("Game").GetComponent<Game>();
		maxPower = game.maxPower;
	}
	
	public void resetLift()
	{
		move = false;
		GetComponent<AudioSource>().Stop();
		transform.localPosition = start;
	}
	
	// Update is called once per frame
	void Update () {
		if(move)
		{
			if(!GetComponent<AudioSource>().isPlaying)
			GetComponent<AudioSource>().Play();
			rise.y = Time.deltaTime * liftspeed;
			transform.localPosition += rise;
			if(transform.localPosition.y - start.y > limit){
				move = false;
				GetComponent<AudioSource>().Stop();
			}
		}
		if(pressed)
		{
			// The pump draws toward bottom.x (-0.4) at 0.045 units per second, as on the arm.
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
					// A full draw ends the press by itself, the same as lifting the button.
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
					percentage = pump.localPosition.x/bottom.x;
					recorded = true;
				}
				v.x = Time.deltaTime * 4;
				v.y = 0;
				v.z = 0;
				pump.localPosition += v;
				if(pump.localPosition.x > 0)
				{
					// The force is applied once, as the pump passes rest.
					ball.AddForce(direction.forward * (maxPower * percentage));
					pump.localPosition = new Vector3(0, 0, 0);
				}
			}
			
		}
	}
}
