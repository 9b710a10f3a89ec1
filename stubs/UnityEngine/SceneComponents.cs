/* Part of the stand-in for the Unity engine: Camera (screen <-> world as identity), Canvas,
   CanvasGroup, and the 2D physics components (not simulated: the host delivers overlaps). */
using System;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0 }

    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Runtime.AllSceneObjects())
                    if (go.CompareTag("MainCamera") && go.activeInHierarchy)
                        foreach (Component c in go.m_Components)
                            if (c is Camera cam && cam.m_Enabled) return cam;
                return null;
            }
        }
        /// <summary>
        /// Returns x and y unchanged with z set to 0, while Unity projects the point through the
        /// camera and reads z as the distance in front of it.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, 0);
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float mass { get; set; } = 1;

        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += mode == ForceMode2D.Force ? force * (Time.fixedDeltaTime / mass) : force / mass;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }
}
