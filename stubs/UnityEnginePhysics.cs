// Stands in for the Unity engine: rigid bodies and colliders. There is no collision detection
// here: the host hands contacts to the scripts through GameObject.SendMessage.
using System;

namespace UnityEngine {
	[Flags]
	public enum RigidbodyConstraints {
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64
	}

	// Mass 1: a force changes the velocity by force times the physics step.
	public class Rigidbody : Component {
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 angularVelocity;
		private Vector3 v;
		private bool sleeping;

		public Vector3 velocity {
			get { return v; }
			set {
				v = value;
				sleeping = false;
			}
		}

		public void AddForce (Vector3 force) {
			velocity = v + force * Time.fixedDeltaTime;
		}

		// Held still, without gravity, until a force or a new velocity wakes it.
		public void Sleep () {
			v = Vector3.zero;
			sleeping = true;
		}

		internal void Step () {
			if (sleeping)
				return;
			if (useGravity)
				v.y -= 9.81f * Time.deltaTime;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0)
				v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0)
				v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0)
				v.z = 0;
			transform.position += v * Time.deltaTime;
		}
	}

	public class Collider : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
	}

	public class Collision {
		public Collider collider;
	}
}
