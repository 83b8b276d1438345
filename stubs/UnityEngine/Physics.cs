/*
 * Plain stand-in for the engine's physics data: Rigidbody, the colliders, joints, and the Collision
 * and ContactPoint that the host builds when it decides two objects touch (it delivers them with
 * SendMessage). Data only: nothing moves by itself and no contact is ever found here; AddForce
 * changes the velocity as one physics step of the given force would.
 */
namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1f;
        public float drag;

        public Rigidbody() { }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        // Force and Acceleration act over one fixed step; Force and Impulse are divided by the mass.
        // A kinematic body takes no force.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider { }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
        public Collider thisCollider, otherCollider;
    }

    // What OnCollisionEnter/Exit receive about the other object; unset gameObject and transform
    // follow from the collider or the body given.
    public class Collision
    {
        public GameObject gameObject;
        public Rigidbody rigidbody;
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];

        public Transform transform { get { return gameObject.transform; } }
    }

    public enum ConfigurableJointMotion { Locked, Limited, Free }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public bool enableCollision;
    }

    public class FixedJoint : Joint { }

    public class ConfigurableJoint : Joint
    {
        public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free, yMotion = ConfigurableJointMotion.Free, zMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free, angularYMotion = ConfigurableJointMotion.Free, angularZMotion = ConfigurableJointMotion.Free;
    }
}
