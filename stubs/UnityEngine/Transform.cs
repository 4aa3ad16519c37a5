// Stand-in for the game engine: the transform of a game object. Positions add up along the
// parents; scale only sizes colliders.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			// World position only adds the parents' local positions; Unity also applies each
			// parent's rotation and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
			}
		}

		internal Vector3 lossyScale {
			get {
				Vector3 scale = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>A direct child by name.</summary>
		public Transform Find(string name) {
			return children.Find(child => child.name == name);
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}

		internal override Component CloneFor(GameObject owner) {
			Transform copy = (Transform)base.CloneFor(owner);
			copy.parentTransform = null;
			copy.children = new List<Transform>();
			return copy;
		}
	}
}
