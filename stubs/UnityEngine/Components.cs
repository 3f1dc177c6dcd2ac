// The plain stand-in for the Unity 4 engine: the components and assets that the scripts use. No renderer, no sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class GUIStyle { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		// each renderer has its own material
		internal override void Created()
		{
			material = new Material { mainTexture = material.mainTexture };
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	// a sphere of radius times the largest scale
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	// taken as the box of the object's scale around its position
	public class MeshCollider : Collider { }

	public class Camera : Behaviour
	{
		// half the height of the view, in world units
		public float orthographicSize = 100;

		// the first camera of the scene
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.scene)
					if (!go.destroyed && go.activeInHierarchy && go.camera != null) return go.camera;
				return null;
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		// orthographic, centred on the camera, looking along +z
		public Ray ScreenPointToRay(Vector3 position)
		{
			float unitsPerPixel = 2 * orthographicSize / Screen.height;
			Vector3 offset = new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, 0);
			return new Ray(transform.position + offset, new Vector3(0, 0, 1));
		}
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public class ParticleSystem : Component
	{
		public float startRotation;
		public float startDelay;
		public float duration = 1;
		float startTime;

		internal override void Created() { startTime = Time.time; }
		public void Play() { }
		public bool IsAlive() { return Time.time - startTime < duration; }
	}
}
