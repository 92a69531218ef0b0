// Stand-in for Unity's nav mesh agent: while enabled it walks straight to its destination at speed.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool updateRotation = true, updateUpAxis = true;
        public Vector3 destination;
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return hasPath = true;
        }

        void FixedUpdate()
        {
            if (!hasPath) return;
            var p = transform.position;
            transform.position = Vector3.MoveTowards(p, new Vector3(destination.x, destination.y, p.z), speed * Time.fixedDeltaTime);
        }

        public override string ToString() => $"{base.ToString()} speed {speed} destination {destination}";
    }
}
