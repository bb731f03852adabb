// Stand-in for the Unity engine (not the real one): the built-in components that the game's
// scripts use. Nothing is drawn or heard; a sound that plays prints its clip's name.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Color backgroundColor;
        public static Camera main
        {
            get { GameObject o = GameObject.FindGameObjectWithTag("MainCamera"); return o == null ? null : o.GetComponent<Camera>(); }
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object { public string text; }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color;
    }

    public class TextMesh : Component { public string text; }
    public class MeshRenderer : Behaviour { }
    public class BoxCollider : Behaviour { }
    public class Collider2D : Behaviour { }
    public class Rigidbody2D : Component { }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public void Play() { Console.WriteLine("sound: " + clip.name); }
        public void Pause() { Console.WriteLine("sound paused: " + clip.name); }
    }
}
