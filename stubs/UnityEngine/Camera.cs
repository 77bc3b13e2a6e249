/*
 * Stand-in for the Unity engine (not the engine itself): an orthographic camera looking along +z,
 * with screen points in pixels from the bottom left as Unity gives them.
 */
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        /// <summary>Half the view's height in world units.</summary>
        public float orthographicSize = 5;

        /// <summary>The camera on the object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject tagged = Engine.objects.Find(o => o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
                return tagged?.GetComponent<Camera>();
            }
        }

        public static Camera mainCamera => main;

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3((d.x / HalfWidth + 1) * Screen.width / 2, (d.y / orthographicSize + 1) * Screen.height / 2, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3(
            (position.x * 2 / Screen.width - 1) * HalfWidth, (position.y * 2 / Screen.height - 1) * orthographicSize, position.z);

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
    }
}
