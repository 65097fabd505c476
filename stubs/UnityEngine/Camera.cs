// Stand-in for the Unity engine: a perspective camera (vertical field of view 60 degrees) on a
// 1180 x 840 screen.
using System;

namespace UnityEngine
{
    public class Camera : Component
    {
        const float Width = 1180, Height = 840, FieldOfView = 60;

        /// <summary>
        /// The first camera still in the scene.
        /// </summary>
        public static Camera main => Engine.cameras.Find(camera => !camera.destroyed);

        internal override void Added()
        {
            Engine.cameras.Add(this);
        }

        /// <summary>
        /// Pixels from the bottom left of the screen; z is the depth in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 view = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Height / 2 / MathF.Tan(FieldOfView * MathF.PI / 360);
            return new Vector3(Width / 2 + view.x / view.z * focal, Height / 2 + view.y / view.z * focal, view.z);
        }
    }
}
