using System.Collections.Generic;
using UnityEngine;

// MonoBehaviours
namespace ZALBEREX
{
	/// <summary>
	/// One edge from the owning corner to LookingPoint. difference is the owner's local position
	/// minus LookingPoint's.
	/// </summary>
	[System.Serializable]
	public class MyPointsData
	{
		public Vector3 difference;
		public Transform LookingPoint;
		public List<Series> Series;

		public MyPointsData(Transform LookingPoint, Vector3 difference)
		{
			this.LookingPoint = LookingPoint;
			this.difference = difference;
			Series = new List<Series>();
		}
	}

	/// <summary>
	/// setProfile needs Camera.main with at least one child. Its first child becomes the target.
	/// </summary>
	public class CAD_Profile : MonoBehaviour
	{
		// this component is added on points to give them their own profile
		public Vector3 position;
		[HideInInspector]
		public Transform target;

		public List<MyPointsData> myPointsDatas = new List<MyPointsData>();
		public Transform lookingAt;
		public bool isExtra;

		public void setProfile(Vector3 position, bool isExtra)
		{
			this.position = position;
			this.isExtra = isExtra;
			target = Camera.main.transform.GetChild(0);
		}

		public void AddSeries(Series series, MyPointsData pointsData)
		{
			pointsData.Series.Add(series);
		}

		/// <summary>
		/// A marker survives only if the first thing hit on its way to the target is named
		/// "GARVEDEX". A miss also destroys it.
		/// </summary>
		public void CheckPoint()
		{
			lookingAt = CAD_Geometry.See(transform, target);
			if (!lookingAt || lookingAt.name != "GARVEDEX")
			{
				Destroy(gameObject);
			}
		}
	}

}
