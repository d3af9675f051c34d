// Stand-in for Unity (UnityEngine): Transform (parenting, local and world position, rotation and scale,
// enumeration of children) and RectTransform (its localScale is the object's transform scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		/// <summary>Setting it keeps the world position, rotation and scale.</summary>
		public Transform parent { get { return _parent; } set { SetParent(value); } }

		public Vector3 position
		{
			get { return _parent is null ? lp : _parent.ToWorld(lp); }
			set { lp = _parent is null ? value : _parent.ToLocal(value); }
		}

		public Quaternion rotation
		{
			get { return _parent is null ? lr : Compose(_parent.rotation, lr); }
			set {
				if (_parent is null) { lr = value; return; }
				Quaternion p = _parent.rotation;
				lr = IsIdentity(p) ? value : Quaternion.Inverse(p) * value;
			}
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }


		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// <summary>
		/// Multiplies scales per axis and ignores rotation; Unity's public lossyScale accounts for
		/// rotated parents.
		/// </summary>
		internal Vector3 lossyScale { get { return _parent is null ? ls : Vector3.Scale(_parent.lossyScale, ls); } }

		internal Vector3 ToWorld(Vector3 v)
		{
			Vector3 r = lp + lr * Vector3.Scale(ls, v);
			return _parent is null ? r : _parent.ToWorld(r);
		}

		internal Vector3 ToLocal(Vector3 w)
		{
			Vector3 r = Quaternion.Inverse(lr) * ((_parent is null ? w : _parent.ToLocal(w)) - lp);
			return new Vector3(Div(r.x, ls.x), Div(r.y, ls.y), Div(r.z, ls.z));
		}

		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		static bool IsIdentity(Quaternion q) { return q.x == 0 && q.y == 0 && q.z == 0 && q.w == 1; }

		// a child of an identity-rotation parent gets exactly its local rotation back
		static Quaternion Compose(Quaternion p, Quaternion l) { return IsIdentity(p) ? l : p * l; }

		void SetParent(Transform value)
		{
			if (value is not null && value.destroyed) value = null;
			if (ReferenceEquals(value, _parent)) return;
			for (Transform p = value; p is not null; p = p._parent) if (ReferenceEquals(p, this)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool was = go.activeInHierarchy;
			_parent?.children.Remove(this);
			_parent = value;
			value?.children.Add(this);
			position = wp;
			rotation = wr;
			if (value is null) ls = ws;
			else { Vector3 s = value.lossyScale; ls = new Vector3(Div(ws.x, s.x), Div(ws.y, s.y), Div(ws.z, s.z)); }
			bool now = go.activeInHierarchy;
			if (!was && now) Engine.Activate(go);
			else if (was && !now) Engine.Deactivate(go);
		}
	}

	/// <summary>
	/// A separate component passing localScale through to the object's Transform; in Unity,
	/// RectTransform derives from Transform and takes its place.
	/// </summary>
	public class RectTransform : Component
	{
		public Vector3 localScale { get { return transform.localScale; } set { transform.localScale = value; } }
	}
}
