// Stands in for Unity 4's navigation: NavMeshAgent walks straight over flat ground to its destination, NavMeshPath.

namespace UnityEngine
{
	public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

	public class NavMeshPath
	{
		public NavMeshPathStatus status { get; internal set; }
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public float height = 2f;
		Vector3 target;
		bool hasTarget, stopped;

		public Vector3 velocity { get; private set; }

		// Setting a destination (re)starts the walk, as after Stop() in Unity 4.
		public Vector3 destination
		{
			get { return target; }
			set { target = value; hasTarget = true; stopped = false; }
		}

		public float remainingDistance { get { return hasTarget ? Vector3.Distance(transform.position, target) : 0f; } }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		public void Stop()
		{
			stopped = true;
			velocity = Vector3.zero;
		}

		public void Resume()
		{
			stopped = false;
		}

		// No navmesh here: the ground is flat, so only a target more than height above or below is out of reach.
		public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
		{
			path.status = Mathf.Abs(targetPosition.y - transform.position.y) > height ? NavMeshPathStatus.PathPartial : NavMeshPathStatus.PathComplete;
			return true;
		}

		internal override void EngineUpdate()
		{
			// It keeps to its own ground height, as on a navmesh.
			Vector3 to = target - transform.position;
			to.y = 0f;
			float d = to.magnitude, dt = Time.deltaTime;
			if (!hasTarget || stopped || d <= Mathf.Max(stoppingDistance, 1e-4f) || dt <= 0f)
			{
				velocity = Vector3.zero;
				return;
			}
			Vector3 dir = to / d;
			transform.position += dir * Mathf.Min(speed * dt, d);
			velocity = dir * Mathf.Min(speed, d / dt);
			// It turns toward its way at Unity's default angular speed, 120 degrees a second, rather than at once.
			float angle = Vector3.Angle(transform.forward, dir);
			if (angle > 0f) transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), Mathf.Min(1f, 120f * dt / angle));
		}
	}
}
