// Stand-in for UnityEngine.Camera, Light, Renderer and SpriteRenderer: their settings, Camera.main and the camera's viewport
// projection (no rendering).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f;
		public bool orthographic;
		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (var c in FindObjectsOfType<Camera>())
					if (c.isActiveAndEnabled && c.gameObject.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		// Viewport (0..1, 0..1) at distance z in front of the camera, to world space.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = orthographic ? 2f * orthographicSize : 2f * position.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			var local = new Vector3((position.x - 0.5f) * h * aspect, (position.y - 0.5f) * h, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f, range = 10f, spotAngle = 30f;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
	}
}
