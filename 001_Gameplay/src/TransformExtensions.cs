/*
 * Adds Transform helpers for arc-shaped DOTween moves, for setting a single position axis, for
 * spacing active children evenly along an axis, and for measuring hierarchy depth. MoveBySpline
 * builds its path with GetPathToPosition. The axis setters back the alignment helpers.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public static class TransformExtensions
{
	public static Tween MoveBySpline (this Transform tr, Vector3 endPathPoint, float time)
	{
		// The target keeps the mover's current z, so the move stays in its plane.
		endPathPoint = new Vector3 (endPathPoint.x, endPathPoint.y, tr.position.z);
		// A Catmull-Rom path through a random midpoint and the target, at resolution 10.
		// SetOptions(false) leaves the path open.
		var path = tr.DOPath (tr.GetPathToPosition (endPathPoint), time, PathType.CatmullRom, PathMode.Full3D, 10);
		return path.SetOptions (false);
	}

	public static Vector3 [] GetPathToPosition (this Transform tr, Vector3 position)
	{
		// A coin flip decides whether the arc bows up or down. A roll of exactly 0 gives -1.
		var sign = UnityEngine.Random.Range (-1f, 1f) > 0 ? 1 : -1;
		// Half the offset in x and y. From (0,0) to (4,2) this is (2,1), so the midpoint x is 2
		// and its y lies in 1.5 to 2 or in 0 to 0.5. The bow is scaled by the y offset, so a level
		// move gets no arc.
		var dist = (Vector2)((position - tr.position) / 2);
		return new Vector3 [] {
			new Vector3 (tr.position.x + dist.x, tr.position.y + dist.y + UnityEngine.Random.Range (0.5f, 1f) * dist.y * sign, position.z),
			position
		};
	}
	
	public static Transform InstantiateAsChild(this Transform tr, GameObject prefab)
	{
		var go = UnityEngine.Object.Instantiate(prefab);
		// SetParent keeps the world pose, so the next two lines reset the local scale and position
		// to put the object at the parent's origin. Rotation is left as it is.
		go.transform.SetParent(tr);
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		return go.transform;
	}
	
	public static void SetX(this Transform transform, float x)
	{
		transform.position = new Vector3(x, transform.position.y, transform.position.z);
	}
	public static void SetY(this Transform transform, float y)
	{
		transform.position = new Vector3(transform.position.x, y, transform.position.z);
	}
	public static void SetZ(this Transform transform, float z)
	{
		transform.position = new Vector3(transform.position.x, transform.position.y, z);
	}
	
	public static void SetLocalX(this Transform transform, float x)
	{
		transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
	}
	public static void SetLocalY(this Transform transform, float y)
	{
		transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
	}
	public static void SetLocalZ(this Transform transform, float z)
	{
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
	}
	
	[Obsolete]
	public static void SetTopZ(this Transform transform)
	{
		transform.SetTopZ(Camera.main);
	}
	
	[Obsolete]
	public static void SetTopZ(this Transform transform, Camera camera)
	{
		// Places the transform one unit along z from the camera's position.
		transform.SetZ(camera.transform.position.z + 1);
	}
	
	public static void AlignChildsByX(this Transform transform, float offset, bool onlyActive = true)
	{
		var list = GetChildsList(transform, onlyActive);
		// The children are centred on local 0 in sibling order. For example, 3 children with
		// offset 2 get -2, 0 and 2. With no children the loop never runs.
		var posX = -(list.Count - 1) * offset / 2;
		foreach(var tr in list)
		{
			tr.SetLocalX(posX);
			posX += offset;
		}
	}
	
	public static void AlignChildsByY(this Transform transform, float offset, bool onlyActive = true)
	{
		var list = GetChildsList(transform, onlyActive);
		var posY = -(list.Count - 1) * offset / 2;
		foreach(var tr in list)
		{
			tr.SetLocalY(posY);
			posY += offset;
		}
	}
	
	private static List<Transform> GetChildsList(Transform transform, bool onlyActive)
	{
		var list = new List<Transform>();
		foreach(var child in transform)
		{
			// Uses activeSelf, so a child that is switched on under an inactive parent still
			// counts.
			if (onlyActive && !((Transform)child).gameObject.activeSelf) continue;
			list.Add((Transform)child);
		}
		return list;
	}

	public static int GetDepthLevel(this Transform transform)
	{
		// Counts the transforms from this one up to the root, both included. A root returns 1 and
		// its child returns 2, because the recursion stops at the root's null parent.
		if (transform == null) return 0;
		return 1 + transform.parent.GetDepthLevel();
	}

}
