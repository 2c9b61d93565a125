// Stand-in of the Unity engine: physics, animation, sound, UI, TextMesh Pro and Input System components.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class CharacterController : Collider
    {
        public Vector3 velocity;

        /// <summary>
        /// Moves by the full motion with no collision, unlike Unity's CharacterController, which
        /// stops at colliders.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool detectCollisions = true;
        public Vector3 velocity;

        /// <summary>
        /// Adds the force straight to velocity, unlike Unity, whose default mode scales it by the
        /// physics step and divides by mass.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            velocity += force;
        }
    }

    public class Animator : Behaviour
    {
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Logs the clip's name instead of playing audio.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("sound: " + clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Component
    {
        public float fillAmount = 1f;
        public Color color = Color.white;
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Button : Component
    {
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshPro : Component
    {
        public string text = "";
    }

    public class TMP_InputField : Component
    {
        public string text = "";
    }

    public class TMP_Dropdown : Component
    {
        public List<string> options = new List<string>();
        private int selected;

        /// <summary>Kept within the options, as the dropdown does.</summary>
        public int value
        {
            get { return selected; }
            set { selected = System.Math.Clamp(value, 0, System.Math.Max(options.Count - 1, 0)); }
        }

        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> options) => this.options.AddRange(options);

        public void RefreshShownValue()
        {
        }
    }
}

namespace UnityEngine.InputSystem
{
    /// <summary>An input as the Input System hands it to an On* message: a button's value or a Vector2.</summary>
    public class InputValue
    {
        private readonly object value;

        public InputValue(object value)
        {
            this.value = value;
        }

        public bool isPressed
        {
            get { return value is float f && f != 0f; }
        }

        public T Get<T>()
        {
            return (T)value;
        }
    }

    public class PlayerInput : MonoBehaviour
    {
    }
}

// Named only by MobileDisableAutoSwitchControls' usings: one empty type makes each namespace exist.
namespace UnityEngine.InputSystem.Switch
{
    public class SwitchProControllerHID
    {
    }
}

namespace UnityEngine.InputSystem.UI
{
    public class InputSystemUIInputModule
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
    }
}

namespace UnityEngine.Rendering
{
    public class GraphicsSettings
    {
    }
}
