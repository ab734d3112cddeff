// Stand-in for the Unity engine (UnityEngine): a perspective camera; main is the first enabled one tagged MainCamera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public int cullingMask { get; set; } = -1;
        public float fieldOfView { get; set; } = 60f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in PlayerLoop.SceneObjects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c._enabled && go.activeInHierarchy && go.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        private float Scale => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            float half = Screen.height / 2f;
            float z = Mathf.Abs(local.z) < 1e-5f ? 1e-5f : local.z;
            return new Vector3(Screen.width / 2f + local.x / (z * Scale) * half, half + local.y / (z * Scale) * half, local.z);
        }
    }
}
