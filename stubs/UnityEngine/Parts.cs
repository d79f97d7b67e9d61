// Stand-in for the Unity engine: the camera, animator, sprites and UI image that src/ uses; nothing
// is drawn.
using System.Collections.Generic;

namespace UnityEngine {
    public class Camera : Component {
        public float orthographicSize;

        // The camera tagged MainCamera.
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Animator : Component {
        Dictionary<string, float> floats;

        public void SetFloat(string name, float value) => (floats ??= new Dictionary<string, float>())[name] = value;
        public float GetFloat(string name) => floats?.GetValueOrDefault(name) ?? 0;
    }

    public class Sprite : Object {
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
    }
}

namespace UnityEngine.UI {
    public class Image : Component {
        public Color color = Color.white;
    }
}
