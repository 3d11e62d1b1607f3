// A stand-in for the Unity engine: line casts against box colliders. No bodies, forces or triggers.
namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
	}

	public class Collider : Component
	{
	}

	// An axis-aligned box of its size, centred on its transform's position.
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics
	{
		// The nearest box that the segment enters, on an active object whose layer is in the mask.
		// A box that holds the start is not hit.
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 direction = end - start;
			float nearest = float.MaxValue;
			foreach (GameObject gameObject in GameObject.all)
			{
				BoxCollider box = gameObject.GetComponent<BoxCollider>();
				if (box == null || !gameObject.activeInHierarchy || (layerMask & 1 << gameObject.layer) == 0)
					continue;
				Vector3 centre = gameObject.transform.position;
				float enter = float.NegativeInfinity, exit = 1;
				int face = -1;
				for (int axis = 0; axis < 3; axis++)
				{
					float low = centre[axis] - box.size[axis] / 2 - start[axis], high = low + box.size[axis];
					if (direction[axis] == 0)
					{
						if (low > 0 || high < 0)
							exit = -1;
						continue;
					}
					float t0 = low / direction[axis], t1 = high / direction[axis];
					if (t0 > t1)
						(t0, t1) = (t1, t0);
					if (t0 > enter)
					{
						enter = t0;
						face = axis;
					}
					exit = System.Math.Min(exit, t1);
				}
				if (face < 0 || enter < 0 || enter > exit || enter >= nearest)
					continue;
				nearest = enter;
				float[] normal = new float[3];
				normal[face] = direction[face] > 0 ? -1 : 1;
				hitInfo = new RaycastHit { point = start + direction * enter, normal = new Vector3(normal[0], normal[1], normal[2]), collider = box };
			}
			return hitInfo.collider != null;
		}
	}
}
