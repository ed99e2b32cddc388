// Stand-in for the Unity engine (not Unity's code): the components that have no device here. Nothing is drawn
// and nothing sounds: they keep what the game's scripts set, for the host to show.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public int pixelWidth = 800, pixelHeight = 600;

        public static Camera main =>
            Engine._objects.Where(go => go.tag == "MainCamera" && go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // An orthographic camera: the screen's height in pixels spans twice orthographicSize in the world.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 center = transform.position;
            return new Vector3(center.x + (position.x - pixelWidth / 2f) * unit, center.y + (position.y - pixelHeight / 2f) * unit, center.z + position.z);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Component
    {
        Dictionary<string, int> _parameters;

        public void SetBool(string name, bool value) => SetInteger(name, value ? 1 : 0);
        public void SetInteger(string name, int value) => (_parameters ??= new Dictionary<string, int>())[name] = value;
        public int GetInteger(string name) => _parameters != null && _parameters.TryGetValue(name, out int value) ? value : 0;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip) => Engine.Sounds.Add(clip.name);
    }

    // Plays for its duration from the moment its object wakes.
    public class ParticleSystem : Component
    {
        public float duration = 1;
        float _startTime;

        public bool isPlaying => Time.time < _startTime + duration;

        void Awake() => _startTime = Time.time;
    }

    public abstract class StateMachineBehaviour
    {
    }

    // The editor's drawing: there is no editor, so it draws nothing.
    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Slider : Component
    {
        float _value;
        public System.Action<float> onValueChanged;

        public float value
        {
            get => _value;
            set
            {
                if (value == _value)
                    return;
                _value = value;
                onValueChanged?.Invoke(value);
            }
        }
    }

    public class Button : Component
    {
        public System.Action onClick;
    }
}
