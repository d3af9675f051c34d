// Stand-in for Unity (UnityEngine): ParticleSystem (alive for its duration), Renderer,
// SkinnedMeshRenderer, Mesh (uv) and Texture: nothing is drawn.
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		/// <summary>Seconds that the system is alive after it is enabled or played.</summary>
		public float duration = 1f;
		double start = double.NegativeInfinity;

		internal override void OnEnableInternal() { start = Engine.now; }

		public void Play() { start = Engine.now; }

		bool AliveSelf { get { return live && Engine.now - start < duration - 1e-9; } }

		public bool IsAlive() { return IsAlive(true); }

		public bool IsAlive(bool withChildren)
		{
			if (AliveSelf) return true;
			if (withChildren)
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p.AliveSelf) return true;
			return false;
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>True while enabled and active.</summary>
		public bool isVisible { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}

	public class Mesh : Object
	{
		Vector2[] _uv = new Vector2[0];

		/// <summary>A copy, as in Unity, both ways.</summary>
		public Vector2[] uv
		{
			get { return (Vector2[])_uv.Clone(); }
			set { _uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		internal override Object CloneSelf()
		{
			Mesh m = (Mesh)base.CloneSelf();
			m._uv = (Vector2[])_uv.Clone();
			return m;
		}
	}

	/// <summary>A blank placeholder.</summary>
	public class Texture : Object { }
}
