using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using RALMEREL;

namespace ZALBEREX
{
	/// <summary>
	/// Runs the pipeline: Draw, then the check and removeExtra steps, then RemoveExtra, SplitList,
	/// DrawLines, DrawLines2_5D and finally SaveFile. Leaving removeExtra off stops the run after
	/// the visibility check, so no lines are built and no file is written.
	/// </summary>
	public class CAD_Class : MonoBehaviour
	{
		// INSPECTOR
		public bool debug;

		[Header("Required")]
		public Material VertexMaterial;
		public Material PointMaterial;
		public Material LineMat;
		public Transform CADTarget;
		GLDebug GLDebug;
		RalmeRelClass ggc;


		// visible in case of debug
		[HideInInspector]
		public List<Transform> CurrentPoints;

		public bool draw;
		public bool check;
		public bool removeExtra;
		public bool drawLines2D;
		public bool drawLines3D;

		[Header("Run-time only")]
		public List<CADSeries> series = new List<CADSeries>();
		public List<Lines3D> _3DLines = new List<Lines3D>();
		public List<Lines2D> _2DLines = new List<Lines2D>();
		public List<Transform> allExtras = new List<Transform>();

		public List<TestList> TestList = new List<TestList>();
		/// <summary>
		/// The object needs at least one child, because GetChild(0) throws otherwise. The "show"
		/// pref is rewritten from debug on every start.
		/// </summary>
		void Awake ()
		{
			// GET PLAYERPREFFS
			PlayerPrefs.SetInt("show", debug? 1 : 0);


			// GIving value to Target
			CADTarget = transform.GetChild(0);

			ggc = GetComponent<RalmeRelClass>();
			GLDebug = GetComponent<GLDebug>();

		}

		// One-shot trigger, as MeshVertexPositions' check: each time draw is set, Draw runs once.
		void Update()
		{
			if (draw)
			{
				draw = false;
				StartCoroutine(Draw());
			}
		}
		/// <summary>
		/// StartCoroutine runs a coroutine up to its first yield. Neither DrawVertice nor
		/// FindLookingPointsAsync yields before its last line, so every extra is already in
		/// allExtras when this loop ends.
		/// </summary>
		public IEnumerator Draw()
		{
			// drawing all of the vertices
			foreach (MeshRenderer rend in ggc.Meshes)
			{	
				yield return new WaitForEndOfFrame();
				StartCoroutine(CAD_Geometry.DrawVertice(rend.transform, this));
			}


			// With check off, every marker survives, and each edge becomes a single line from its
			// first marker to its last.
			if (check)
			{
				// removing unwanted extra points calculated by the script.
				// a drawn point only remains if the point can see the target
				// this will check that.
				foreach (Transform ex in allExtras)
				{
					ex.GetComponent<CAD_Profile>().CheckPoint();
				}
			}


			// Destroy only takes effect after the current update. Waiting to the end of the frame
			// lets the markers removed by CheckPoint compare equal to null, which SplitList
			// depends on.
			yield return new WaitForEndOfFrame();
			if (PlayerPrefs.GetInt("garvedex_logs") == 1)
			{
				柜柜.Log("Extra Loaded", "blue");
			}

			if (removeExtra)
			{
				StartCoroutine(RemoveExtra());
			}
		}

		/// <summary>
		/// Line endpoints are parented to the plank meshes, and destroying a GameObject also
		/// destroys its children. So the endpoints are detached first, and setting parent keeps
		/// their world position.
		/// </summary>
		IEnumerator DrawLines()
		{
			foreach (var line in _3DLines)
			{
				line.start.transform.parent = null;
				line.end.transform.parent = null;
			}
			foreach (MeshRenderer mesh in ggc.Meshes)
			{
				// Skips renderers that have already been destroyed.
				if (mesh)
				{
					Destroy(mesh.gameObject);
				}
			}
			yield return null;
		}

		/// <summary>
		/// Output shape: {"TotalPoints":2,"Points":[{"start":[x,y],"end":[x,y]},{...}\n]}.
		/// TotalPoints is the number of lines.
		/// </summary>
		void SaveFile()
		{
			string json = "{\n";
			int count = 0;
			json += "\"TotalPoints\":" + _2DLines.Count;

			json += ",\"Points\":[";

			foreach (var line in _2DLines)
			{
				count++;
				json += "{";

				json += "\"start\":[" + line.start.x.ToString(CultureInfo.InvariantCulture) + "," + line.start.y.ToString(CultureInfo.InvariantCulture) + "],";
				json += "\"end\":[" + line.end.x.ToString(CultureInfo.InvariantCulture) + "," + line.end.y.ToString(CultureInfo.InvariantCulture) + "]";

				json += "}";

				// Adds a comma after every entry except the last.
				if (count < _2DLines.Count)
				{
					json += ",";
				}
			}

			json += "\n]\n}";
			
			// WriteAllText replaces any TD.json left from a previous run.
			string path = Application.dataPath + "/TD.json";
			print(path);
			
			File.WriteAllText(path, json);
			// Application.Quit is ignored in the editor, so there the scene keeps running after
			// the file is written.
			Application.Quit();
		}

		// getting the values of proper x and y positions
		// as in drawing those points with proper x and y coordinated and starts and ends
		IEnumerator DrawLines2_5D()
		{
			// All lines are projected before any endpoint is destroyed.
			foreach (Lines3D line in _3DLines)
			{
				Vector2 StartPositions = CAD_Geometry.V3ToV25(line.start.position);
				Vector2 EndPositions = CAD_Geometry.V3ToV25(line.end.position);

				Lines2D new2DLine = new Lines2D();
				new2DLine.start = StartPositions;
				new2DLine.end = EndPositions;

				_2DLines.Add(new2DLine);
			}

			// removing 3d lines
			for (int i = 0; i < _3DLines.Count; i++)
			{
				Destroy(_3DLines[i].start.gameObject);
				Destroy(_3DLines[i].end.gameObject);
			}

			SaveFile();

			yield return null;

		}

		/// <summary>
		/// The order matters. SplitList reads the markers' positions and parents, so every series
		/// is split before any marker or corner is destroyed. The new Start/End objects hang off
		/// the plank, so they are not destroyed together with the markers.
		/// </summary>
		IEnumerator RemoveExtra()
		{
			// creating boxes between two points
			// splitting this into lists
			// removing all unwanted Extra points previously calculated;
			foreach (CADSeries item in series)
			{
				foreach (Transform plank in item.Series)
				{
					foreach (MyPointsData p in plank.GetComponent<CAD_Profile>().myPointsDatas)
					{					
						foreach (Series thisS in p.Series)
						{
							CAD_Geometry.SplitList(thisS.Data, this);											
						}

					}
				}
			}

			// Removing extras
			foreach (CADSeries item in series)
			{
				for (int d = 0; d < item.Series.Count; d++)
				{
					Transform plank = item.Series[d];
					foreach (MyPointsData p in plank.GetComponent<CAD_Profile>().myPointsDatas)
					{
						foreach (Series thisS in p.Series)
						{
							List<GameObject> thisData = thisS.Data;
							for (int i = 0; i < thisData.Count; i++)
							{
								var item2 = thisData[i];
								if (item2)
								{
									Destroy(item2);
								}
							}
						}
					}
					// The item.Series entries are the corner markers created in DrawVertice, not
					// the plank meshes.
					Destroy(plank.gameObject);
				}
			}
			if (PlayerPrefs.GetInt("garvedex_logs") == 1)
			{
				柜柜.Log("Extra Removed", "blue");
			}

			// DrawLines runs here up to its yield. The frame wait lets its mesh destroys take
			// effect before projection.
			StartCoroutine(DrawLines());
			yield return new WaitForEndOfFrame();
			StartCoroutine(DrawLines2_5D());

			yield return null;
		}
		/// <summary>
		/// Records each axis-aligned edge once, on the lower-indexed corner. For a box's 8 corners,
		/// 56 ordered pairs are tested and 12 edges are kept, because alreadyDrawn rejects the
		/// reverse of a pair already stored.
		/// </summary>
		public IEnumerator FindLookingPointsAsync()
		{

			// Finding points which are seeing each-other
			for (int i = 0; i < CurrentPoints.Count; i++)
			{
				Transform start = CurrentPoints[i];
				CAD_Profile startProfile = start.GetComponent<CAD_Profile>();

				for (int j = 0; j < CurrentPoints.Count; j++)
				{
					// making sure that the point doesn't see itself
					if (i != j)
					{
						Transform end = CurrentPoints[j];
						Vector3 difference = CAD_Geometry.getDifference(start, end);
						if (CAD_Geometry.IsLooking(start, end, difference))
						{
							MyPointsData data = new MyPointsData(end, difference);
							startProfile.myPointsDatas.Add(data);
						}
					}
					
				}

			}


			if (PlayerPrefs.GetInt("garvedex_logs") == 1)
			{
				柜柜.Log("Vertices Loaded", "blue");
			}

			// drawing
			foreach (Transform item in CurrentPoints)
			{
				// Markers are only placed after every pair has been recorded.
				CAD_Geometry.DrawAllPoints(item, this);
			}

			yield return null;

		}

		public void _StartCoroutine(IEnumerator iEnumerator)
		{
			StartCoroutine(iEnumerator);
		}
	}

	// Methods
	public static class CAD_Geometry
	{
		public static string FilePath;
		public static string ErrFilePath;
		public static string DirPath;

		/// <summary>
		/// Returns zero when root has no children. Nested results have already been remapped, so
		/// the result is not a plain average.
		/// </summary>
		public static Vector3 Centroid(Transform root)
		{
			Vector3 centroid = new Vector3(0, 0, 0);
			int numberOfChildren = root.childCount;
			if (numberOfChildren > 0)
			{
				foreach (Transform child in root)
				{
					centroid += child.transform.position;
					// if the child is also suppose to have more childs.
					if (child.childCount > 0)
					{
						centroid += Centroid(child);
					}
				}

				// With 3 children, the sum is divided by 4.
				centroid /= numberOfChildren + 1;
				Vector3 camPos = Camera.main.transform.position;
				centroid = new Vector3(camPos.x / 2 - centroid.x / 2, 0, -centroid.z / 2 + camPos.z / 2);
			}

			return centroid;
		}

		/// <summary>
		/// The "pixels" pref is the marker step size. It must be above zero, or the stepping loop
		/// in DrawAllPoints never ends.
		/// </summary>
		public static IEnumerator DrawVertice(Transform plank, CAD_Class cc)
		{
			float pixel = PlayerPrefs.GetFloat("pixels");
			Mesh mesh = plank.GetComponent<MeshFilter>().mesh;
			List<Vector3> worldVertices = new List<Vector3>();
			List<Transform> currentPoints = new List<Transform>();
			foreach (Vector3 vertex in mesh.vertices)
			{
				// Duplicate corners are dropped by exact local-position match. A box mesh with 24
				// vertices gives 8 markers.
				if (!worldVertices.Contains(vertex))
				{
					GameObject vertexGO = cc.debug ? new RalmeRel().BoxGeometry(pixel, pixel, pixel, "vertex", cc.VertexMaterial, false) : new GameObject("vertex");
					// Markers must not carry colliders, so they never block the visibility
					// linecasts.
					Object.Destroy(vertexGO.GetComponent<Collider>());
					if (vertexGO.GetComponent<MeshRenderer>())
					{
						vertexGO.GetComponent<MeshRenderer>().enabled = false;
					}

					// Linecast with the default layer mask skips the Ignore Raycast layer.
					vertexGO.layer = LayerMask.NameToLayer("Ignore Raycast");
					vertexGO.transform.parent = plank;
					// Mesh vertices are in the plank's local space, so parenting comes first and
					// the local position is set afterwards.
					vertexGO.transform.localPosition = vertex;
					worldVertices.Add(vertex);
					currentPoints.Add(vertexGO.transform);
					vertexGO.AddComponent<CAD_Profile>().setProfile(vertex, false);
				}
			}

			CADSeries _series = new CADSeries();
			_series.Series = currentPoints;
			cc.series.Add(_series);
			// CurrentPoints is overwritten for each plank, so only corners of the same plank are
			// paired.
			cc.CurrentPoints = currentPoints;
			cc._StartCoroutine(cc.FindLookingPointsAsync());
			yield return null;

		}


		/// <summary>
		/// Places a marker every pixel step along the edge's single free axis, from the lower
		/// corner to the higher one. For example, with pixel 0.25, a.x = 0 and z.x = 1, markers
		/// land at 0.25, 0.5, 0.75 and 1.0.
		/// </summary>
		public static void DrawAllPoints(Transform start, CAD_Class cc)
		{
			CAD_Profile currentProfile = start.GetComponent<CAD_Profile>();
			if (!currentProfile) { return; }
			List<MyPointsData> currentPoints = currentProfile.myPointsDatas;


			float pixel = PlayerPrefs.GetFloat("pixels");
			string cubeLabel = "extra";
			foreach (MyPointsData thisPoint in currentPoints)
			{
				Transform endPoint = thisPoint.LookingPoint;
				string axis = CAD_Geometry.getAxis(thisPoint.difference);
				float newValue = 0;
				float EndV = 0;

				// Dummy point to see which point is on which free axis.
				Vector3 dummyPoint = Vector3.zero;

				// setting up both points as in which is at which side of the axis.
				Transform[] alignedTransforms = AlignPoints(start, endPoint, axis);

				// giving name to transforms
				Transform a = alignedTransforms[0];
				Transform z = alignedTransforms[1];


				// getAxis returns "" for a z edge, so the default case handles z.
				switch (axis)
				{
					case "x":
						// assigning the dummy value of the axis with the free axis
						dummyPoint.x = pixel;
						newValue = a.transform.localPosition.x;
						EndV = z.transform.localPosition.x;
						break;
					case "y":
						// assigning the dummy value of the axis with the free axis
						dummyPoint.y = pixel;
						newValue = a.transform.localPosition.y;
						EndV = z.transform.localPosition.y;
						break;
					default:
						// assigning the dummy value of the axis with the free axis
						dummyPoint.z = pixel;
						newValue = a.transform.localPosition.z;
						EndV = z.transform.localPosition.z;
						break;
				}


				Vector3 add = a.transform.localPosition + dummyPoint;

				// extra objects saved in lists to remove later.
				List<GameObject> thisList = new List<GameObject>();
				while (newValue < EndV)
				{
					GameObject newPointObj = cc.debug ? new RalmeRel().BoxGeometry(pixel, pixel, pixel, cubeLabel, cc.PointMaterial, false) : new GameObject(cubeLabel);
					// making sure that there is no collider, 
					// so this can check if a point is seeing through the object or not.
					Object.Destroy(newPointObj.GetComponent<Collider>());

					// We need to make sure it dosen't keep any raycasts so we ca check weather an object is blocking the point to see the target or not and to build a profile of all of this job.
					newPointObj.layer = LayerMask.NameToLayer("Ignore Raycast");

					// Markers share the plank's parent space with the corners, so the
					// localPosition values line up.
					newPointObj.transform.parent = start.parent;
					// assigning the iterated value again to the position.
					newPointObj.transform.localPosition = add;
					newPointObj.AddComponent<CAD_Profile>().setProfile(add, true);

					// adding obj to list
					thisList.Add(newPointObj);


					add += dummyPoint;

					newValue += pixel;

					cc.allExtras.Add(newPointObj.transform);
				}

				// assigning extra created points to a serial in a list
				Series mySeries = new Series();
				mySeries.Data = thisList;
				// One series per edge, ordered from a toward z. SplitList relies on this order.
				thisPoint.Series.Add(mySeries);

			}

		}

		/// <summary>
		/// Turns each unbroken run of surviving markers into one line from its first marker to its
		/// last. For example, [A,B,null,D,E] gives [A,B] and [D,E]. Lists with fewer than two
		/// entries give nothing.
		/// </summary>
		public static List<List<GameObject>> SplitList(List<GameObject> oldList, CAD_Class cc)
		{
			List<List<GameObject>> newList = new List<List<GameObject>>();

			int lastSavedNode = 0;

			// iterating the whole list
			for (int i = 1; i < oldList.Count; i++)
			{
				// checking whether the current point exists or not. if yes, we are in middle of the lines so do nothing.
				if (oldList[i])
				{
					if (i == oldList.Count - 1)
					{
						// if last one
						if (lastSavedNode >= 0 && lastSavedNode != i)
						{
							// if last saved node is not null, add whole as is
							if (oldList[lastSavedNode] == null)
							{
								for (int j = lastSavedNode + 1; j < oldList.Count; j++)
								{
									if (oldList[j] != null)
									{
										lastSavedNode = j;
										break;
									}
								}
							}

							if (oldList[lastSavedNode] != null)
							{
								List<GameObject> _new = new List<GameObject>();
								_new.Add(oldList[lastSavedNode]);
								_new.Add(oldList[i]);
								newList.Add(_new);
							}
						}
					}
					else
					{
						// if the current one exists
						if (lastSavedNode < 0)
						{
							// if lat saved one is null, assign it to current one
							lastSavedNode = i;
						}
					}

				}
				else
				{
					// else
					if (i == oldList.Count - 1)
					{
						// if last one
						if (lastSavedNode >= 0 && lastSavedNode != i - 1)
						{
							// if last saved node is not null, add whole as is
							if (oldList[lastSavedNode] == null)
							{
								for (int j = lastSavedNode + 1; j < oldList.Count; j++)
								{
									if (oldList[j] != null)
									{
										lastSavedNode = j;
										break;
									}
								}
							}

							if (oldList[lastSavedNode] != null)
							{
								List<GameObject> _new = new List<GameObject>();
								_new.Add(oldList[lastSavedNode]);
								_new.Add(oldList[i - 1]);
								newList.Add(_new);
							}
						}

					}
					else if (oldList[i - 1] && lastSavedNode < 0)
					{
						// if existed and last saved node is null assign it
						lastSavedNode = i - 1;
					}
					else
					{
						// if not lastnode and current and saved is not null (the last condition) 
						// next node is null
						if (lastSavedNode >= 0)
						{
							if (oldList[lastSavedNode] == null)
							{
								for (int j = lastSavedNode + 1; j < oldList.Count; j++)
								{
									if (oldList[j] != null)
									{
										lastSavedNode = j;
										break;
									}
								}
							}

							if (oldList[lastSavedNode] != null)
							{
								List<GameObject> _new = new List<GameObject>();
								_new.Add(oldList[lastSavedNode]);
								_new.Add(oldList[i - 1]);
								// -1 means no run is open. The next surviving marker starts a new
								// one.
								lastSavedNode = -1;
								newList.Add(_new);
							}
						}
					}
				}
			}


			int newListCount = newList.Count;
			float pixel = PlayerPrefs.GetFloat("pixels");

			// adding lines and points

			for (int i = 0; i < newListCount; i++)
			{
				List<GameObject> thisLines = newList[i];
				// removing point if it has same start and end.
				if (thisLines[0] == thisLines[1])
				{
					// A lone surviving marker produces [X,X], which is dropped here.
					newList[i] = null;
				}
				else
				{
					if (thisLines[0] == null || thisLines[1] == null)
					{
						newList[i] = null;
						continue;
					}
					// Fresh endpoint objects are made because the markers are destroyed right
					// after this in RemoveExtra.
					GameObject start = cc.debug ? new RalmeRel().BoxGeometry(pixel, pixel, pixel, "Start", cc.PointMaterial, false) : new GameObject("Start");
					GameObject end = cc.debug ? new RalmeRel().BoxGeometry(pixel, pixel, pixel, "End", cc.PointMaterial, false) : new GameObject("End");

					start.layer = LayerMask.NameToLayer("Ignore Raycast");
					end.layer = LayerMask.NameToLayer("Ignore Raycast");

					if (start.GetComponent<MeshRenderer>())
					{
						start.GetComponent<MeshRenderer>().enabled = false;
					}
					if (end.GetComponent<MeshRenderer>())
					{
						end.GetComponent<MeshRenderer>().enabled = false;
					}

					// Each endpoint is given the other's transform.
					start.AddComponent<Lines3DData>().setData(end.transform);
					end.AddComponent<Lines3DData>().setData(start.transform);

					// Parented like the markers so that the copied local positions match.
					// DrawLines detaches them later.
					start.transform.parent = thisLines[0].transform.parent;
					end.transform.parent = thisLines[1].transform.parent;

					start.transform.localPosition = thisLines[0].transform.localPosition;
					end.transform.localPosition = thisLines[1].transform.localPosition;

					Lines3D lines = new Lines3D();
					lines.start = start.transform;
					lines.end = end.transform;
					cc._3DLines.Add(lines);
				}
			}

			// removing useless entery
			newList.RemoveAll(item => item == null);

			return newList;
		}

		public static Vector2 V3ToV25(Vector3 point)
		{
			float diff = 100;

			Vector2 originalResolution = new Vector2(1180, 840);

			// Converting to Vector2 drops the depth.
			Vector2 ScreenPoint = Camera.main.WorldToScreenPoint(point);

			ScreenPoint /= diff;
			// Dividing and then multiplying by diff cancels out. The origin moves to the frame
			// centre, so (590,420) becomes (0,0) and (1180,840) becomes (590,420).
			ScreenPoint = new Vector2(ScreenPoint.x * diff - originalResolution.x / 2, ScreenPoint.y * diff - originalResolution.y / 2);

			return ScreenPoint;

		}

		static void AddPoint(Transform _S, Transform _E, CAD_Class cc, bool haveBreakPoint)
		{
			GameObject start = Object.Instantiate(_S.gameObject, _S.parent);
			GameObject end = Object.Instantiate(_E.gameObject, _E.parent);

			start.transform.localPosition = _S.localPosition;
			end.transform.localPosition = _S.localPosition;

			start.name = "Start";
			end.name = "End";

			Lines3D lines = new Lines3D();
			lines.start = start.transform;
			lines.end = end.transform;
			cc._3DLines.Add(lines);
		}

		/// <summary>
		/// Returns the first collider on the segment, or null when nothing is hit.
		/// </summary>
		public static Transform See(Transform point, Transform target)
		{
			Vector3 pointPos = point.position;
			Vector3 targetPos = target.position;

			RaycastHit HitInfo;
			if (Physics.Linecast(pointPos, targetPos, out HitInfo))
			{

				Debug.DrawLine(pointPos, targetPos, Color.white);
				return HitInfo.transform;
			}

			return null;
		}

		// see if point same as target //weather can see the target or not
		public static bool CanSee(Transform point, Transform target)
		{
			Vector3 pointPos = point.position;
			Vector3 targetPos = target.position;


			RaycastHit HitInfo;
			if (Physics.Linecast(pointPos, targetPos, out HitInfo))
			{
				Debug.DrawLine(pointPos, targetPos, Color.white);
				// The point must carry a CAD_Profile. The check matches by name, so any object
				// sharing the target's name counts as the target.
				point.GetComponent<CAD_Profile>().lookingAt = HitInfo.transform;
				return HitInfo.transform.name == target.name;
			}

			return false;
		}

		// CASTING RAY
		public static RaycastHit HitPoint(Transform point, Transform target, float distance = 1000)
		{
			// On a miss, the returned hit has a null collider.
			RaycastHit raycastHit;

			Ray ray = new Ray(point.position, point.TransformDirection(Vector3.forward));
			if (Physics.Raycast(ray, out raycastHit, distance))
			{
				Debug.DrawRay(ray.origin, ray.direction * distance, Color.red);
				return raycastHit;
			}

			return raycastHit;
		}

		// IS POINT WATCHING AT?
		public static string WatchingAt(Transform point, Transform target)
		{
			Vector3 pointPos = point.position;
			Vector3 targetPos = target.position;


			RaycastHit HitInfo;
			if (Physics.Linecast(pointPos, targetPos, out HitInfo))
			{
				return HitInfo.transform.name;
			}

			// An object actually named "Nothing" cannot be told apart from a miss.
			return "Nothing";
		}


		// Drawing ray and returning the point that is hit.
		public static Transform DrawRay(Transform point, Transform target)
		{
			Vector3 pointPos = point.position;
			Vector3 targetPos = target.position;

			RaycastHit HitInfo;
			if (Physics.Linecast(pointPos, targetPos, out HitInfo))
			{
				Debug.DrawLine(pointPos, targetPos, Color.white);
				return HitInfo.transform;
			}

			return null;
		}


		// Drawing ray and returning the point that is hit.
		public static Transform DrawRayCast(Transform point, Transform target)
		{
			float distance = 1000;
			RaycastHit hit;
			// Casts along the point's forward axis for up to 1000 units.
			Ray ray = new Ray(point.position, point.forward);
			if (Physics.Raycast(ray, out hit, distance))
			{
				Debug.DrawLine(ray.origin, hit.point);
				return hit.transform;
			}

			return null;
		}

		// aligning points in a axis with + and - values
		public static Transform[] AlignPoints(Transform start, Transform end, string axis)
		{
			// Returns [lower, higher] along the axis. Any axis other than "x" or "y" means z, and
			// on a tie end comes first.
			Transform[] _Points = new Transform[2];

			Vector3 start_local_pos = start.transform.localPosition;
			Vector3 end_local_pos = end.transform.localPosition;

			switch (axis)
			{
				case "x":
					if (start_local_pos.x < end_local_pos.x)
					{
						_Points[0] = start;
						_Points[1] = end;
					}
					else
					{
						_Points[1] = start;
						_Points[0] = end;
					}
					break;
				case "y":
					if (start_local_pos.y < end_local_pos.y)
					{
						_Points[0] = start;
						_Points[1] = end;
					}
					else
					{
						_Points[1] = start;
						_Points[0] = end;
					}
					break;
				default:
					if (start_local_pos.z < end_local_pos.z)
					{
						_Points[0] = start;
						_Points[1] = end;
					}
					else
					{
						_Points[1] = start;
						_Points[0] = end;
					}
					break;

			}

			return _Points;
		}

		// get which axis the difference is on (basically the axis that has a value or out of x, y and z)
		public static string getAxis(Vector3 point)
		{
			if (point.x != 0)
			{
				return "x";
			}
			else if (point.y != 0)
			{
				return "y";
			}

			// Also returned for a zero vector. For example, (0,0,-2) gives "".
			return "";

		}

		// get point and start to get the dirrence between two points (start - end)
		// end is the point being tested to see if start sees end.
		public static Vector3 getDifference(Transform start, Transform end)
		{
			// Local positions are only comparable for points that share a parent.
			Vector3 start_local_pos = start.transform.localPosition;
			Vector3 end_local_pos = end.transform.localPosition;

			return start_local_pos - end_local_pos;

		}

		// this will check if they are in the same plane/ axis;
		// to eliminate the one in the diagonal.
		public static bool IsLooking(Transform start, Transform end, Vector3 difference)
		{
			bool Pass = false;
			if (!alreadyDrawn(start, end))
			{
				// Passes only when exactly one component is nonzero, using exact float comparison.
				// (0.5,0,0) passes and (0.5,0.5,0) fails.
				Pass = 3 - getZeros(difference) == 1;
			}

			// both of them will always have one value in their 3 axis.

			return Pass;
		}

		// getting the zeros in the point
		public static int getZeros(Vector3 point)
		{
			int zero_count = 0;
			if (point.x == 0)
			{
				zero_count++;
			}
			if (point.y == 0)
			{
				zero_count++;
			}
			if (point.z == 0)
			{
				zero_count++;
			}

			return zero_count;
		}

		/// <summary>
		/// True when end already records start, and also when end has no CAD_Profile, which blocks
		/// the pair.
		/// </summary>
		static bool alreadyDrawn(Transform start, Transform end)
		{
			CAD_Profile profile = end.GetComponent<CAD_Profile>();
			if (profile)
			{
				bool pass = false;
				foreach (MyPointsData item in profile.myPointsDatas)
				{
					if (item.LookingPoint == start)
					{
						pass = true;
						break;
					}
				}

				return pass;
			}
			return true;
		}


	}

}
