// A stand-in for the Unity engine: the camera, screen-space GUI and textures. The stand-in renderer writes
// one console line a drawing call: the call, its rect mapped through GUI.matrix, and the text or texture name.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
        static GUISkin current = new GUISkin();

        public static GUISkin skin
        {
            get { return current; }
            set { current = value ?? new GUISkin(); }
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Draw("Label", position, text);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Draw("DrawTexture", position, image.name);
        }

        static void Draw(string call, Rect position, string content)
        {
            var r = matrix.Map(position);
            Console.WriteLine(FormattableString.Invariant($"{call} ({r.x}, {r.y}, {r.width}, {r.height}) {content}"));
        }
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
        public GUIStyle label = new GUIStyle();
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    // A texture on the screen; pixelInset is its rect in screen pixels.
    public class GUITexture : Component
    {
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition)
        {
            return pixelInset.Contains(screenPosition);
        }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);

        // A perspective projection: x and y in pixels from the bottom left, z the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Vector3(Screen.width / 2f + local.x * focal / local.z, Screen.height / 2f + local.y * focal / local.z, local.z);
        }
    }
}
