// Stand-in for the engine's physics (not the engine): colliders, collisions, Rigidbody, and a
// CharacterController whose only obstacle is a flat floor at y = 0.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public Transform transform => gameObject.transform;
    }

    public class ControllerColliderHit
    {
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4,
        CollidedSides = 1,
        CollidedAbove = 2,
        CollidedBelow = 4
    }

    public class CharacterController : Collider
    {
        public float height = 2;
        public Vector3 center;
        public Vector3 velocity;
        public bool isGrounded;

        // Moves the object and stops the capsule's bottom on the floor, telling the object of the hit.
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            Vector3 end = start + motion;
            CollisionFlags flags = CollisionFlags.None;
            if (end.y + center.y - height / 2 < 0)
            {
                end.y = height / 2 - center.y;
                flags = CollisionFlags.Below;
            }
            transform.position = end;
            if (flags != CollisionFlags.None) gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit());
            isGrounded = flags != CollisionFlags.None;
            velocity = Time.deltaTime > 0 ? (end - start) / Time.deltaTime : Vector3.zero;
            return flags;
        }
    }
}
