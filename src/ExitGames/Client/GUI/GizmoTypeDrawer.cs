#if UNITY_4_7 || UNITY_5
namespace ExitGames.Client.GUI
{
    using UnityEngine;

    /// <summary>Helps with some graphic utilities. Drawing of hit areas, for example.</summary>
    public class GizmoTypeDrawer
    {

        /// <summary>Draws a Gizmo.</summary>
        /// <param name="center">The center.</param>
        /// <param name="type">The type.</param>
        /// <param name="color">The color.</param>
        /// <param name="size">The size.</param>
        public static void Draw(Vector3 center, GizmoType type, Color color, float size)
        {
            Gizmos.color = color;
            switch (type)
            {
                case GizmoType.Cube:
                    Gizmos.DrawCube(center, Vector3.one * size);
                    break;
                case GizmoType.Sphere:
                    Gizmos.DrawSphere(center, size * 0.5f);
                    break;
                case GizmoType.WireCube:
                    Gizmos.DrawWireCube(center, Vector3.one * size);
                    break;
                case GizmoType.WireSphere:
                    Gizmos.DrawWireSphere(center, size * 0.5f);
                    break;
            }
        }
    }
}
#endif
