// Stand-in for the game engine (UnityEngine): transforms. Position, rotation and scale in world and
// local space through the parent chain; setting a parent keeps the world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }
		public Vector3 localScale { get => localScl; set => localScl = value; }

		public Vector3 position
		{
			get => parentTransform is null ? localPos : parentTransform.TransformPoint(localPos);
			set => localPos = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform is null ? localRot : parentTransform.rotation * localRot;
			set => localRot = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public Vector3 lossyScale => parentTransform is null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);

		public Transform root => parentTransform is null ? this : parentTransform.root;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				bool wasActive = gameObject.activeInHierarchy;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = pos;
				rotation = rot;
				var parentScale = value is null ? Vector3.one : value.lossyScale;
				localScl = new Vector3(Divide(scale.x, parentScale.x), Divide(scale.y, parentScale.y), Divide(scale.z, parentScale.z));
				World.HierarchyChanged(gameObject, wasActive);
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		/// <summary>
		/// Enumerates a copy of the child list, so children reparented or added during a foreach
		/// don't change the walk. In the engine, moving children out of a transform while iterating
		/// over it skips some of them.
		/// </summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = localPos + localRot * Vector3.Scale(localScl, p);
			return parentTransform is null ? v : parentTransform.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = Quaternion.Inverse(localRot) * ((parentTransform is null ? p : parentTransform.InverseTransformPoint(p)) - localPos);
			return new Vector3(Divide(v.x, localScl.x), Divide(v.y, localScl.y), Divide(v.z, localScl.z));
		}

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public void Translate(Vector3 translation) => position += TransformDirection(translation);

		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

		static float Divide(float a, float b) => b == 0f ? 0f : a / b;
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);
	}
}
