// Part of a stand-in for the Unity engine: the built-in components that src/ uses. They hold
// values only: no physics, drawing or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> Bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            Bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return Bools.GetValueOrDefault(name);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// In this stub isPlaying stays true once Play is called; in Unity it goes back to false
        /// when the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public class TrailRenderer : Component
    {
    }

    public class LineRenderer : Component
    {
        Vector3[] Positions = new Vector3[0];

        public int positionCount
        {
            get { return Positions.Length; }
            set { Array.Resize(ref Positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            Positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return Positions[index];
        }
    }

    public class Camera : Behaviour
    {
        const float ScreenWidth = 800;
        const float ScreenHeight = 600;
        const float OrthographicSize = 5;

        public Color backgroundColor;

        /// <summary>
        /// Returns the first Camera on any active object, whereas Unity's Camera.main only finds an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        /// <summary>
        /// Orthographic: the screen's height spans twice OrthographicSize world units around the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unitsPerPixel = 2 * OrthographicSize / ScreenHeight;
            Vector3 offset = new Vector3((screen.x - ScreenWidth / 2) * unitsPerPixel, (screen.y - ScreenHeight / 2) * unitsPerPixel, screen.z);
            return transform.position + offset;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here; Unity adds the required component when the class is added to
        /// an object.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction Listeners;

        public void AddListener(UnityAction call)
        {
            Listeners += call;
        }

        public void Invoke()
        {
            Listeners?.Invoke();
        }
    }
}
