// Plain stand-in for the Unity engine, not Unity's code: nothing is drawn. What the engine would
// show is kept where a host can read it: materials and their vectors, render targets, shader
// keywords and the animator state last played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public void SetVector(string name, Vector4 value)
        {
            vectors[name] = value;
        }
    }

    public class Texture : Object
    {
    }

    public class RenderTexture : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
    }

    public static class Shader
    {
        public static HashSet<string> keywords = new HashSet<string>();

        public static void EnableKeyword(string keyword)
        {
            keywords.Add(keyword);
        }

        public static void DisableKeyword(string keyword)
        {
            keywords.Remove(keyword);
        }
    }

    public class Animator : Behaviour
    {
        public string playing;

        public void Play(string stateName)
        {
            playing = stateName;
        }
    }
}
