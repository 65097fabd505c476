/*
 * Turns cabinet JSON text into a Unity object tree. The text is pre-processed and deserialized
 * into GG_JSON, and each model becomes a "Wardrobe" object whose Children are built recursively by
 * Plank; Plank asks GetPartType what each entry is and hands geometry to RalmeRel and placement to
 * PartAdjustment. The string Load also stores the data, the root and the collected renderers on
 * the main camera's RalmeRelClass, adding it if absent, and then detaches the wardrobes. Logging
 * is switched by a PlayerPrefs integer that this overload writes and reads back. The centroid
 * helpers average world positions and add a distance offset.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace RALMEREL
{
    /*
    *** RalmeRel 项目实现核心类
    */
    public class RalmeRelModel
    {
        //加载json数据到gg_json类
        public GG_JSON LoadJSON(string json_data)
        {
            // Every exact quoted token "none" is replaced, so "matCode":"none" deserializes as
            // null; GetPartType then treats a null anchor or axis as Ignore and a null matCode as
            // "none".
            string JSON = ProcessJSON(json_data);
            return JsonConvert.DeserializeObject<GG_JSON>(JSON);
        }

        public GameObject Load(GG_JSON _JSON)
        {
            GameObject _GG = new GameObject();

            foreach (GG_Model model in _JSON.models)
            {
                GameObject gg = Wardrobe(model);
                gg.transform.parent = _GG.transform;
            }

            return _GG;
        }

        /// <summary>
        /// Builds the same tree as the string Load but skips logging, renderer collection and
        /// detaching, and returns the root transform; each wardrobe keeps its anchor-based world
        /// position.
        /// </summary>
        public Transform LoadCADCabinet(string url)
        {
            // Despite the name, url is parsed as the JSON text itself. This overload requires
            // RalmeRelClass on the main camera, because GetComponent is used without a null check.
            GG_JSON _JSON = LoadJSON(url);
            Camera.main.GetComponent<RalmeRelClass>().Json_Data = _JSON;
            GameObject _GG = new GameObject("柜柜");
            foreach (GG_Model model in _JSON.models)
            {
                GameObject gg = Wardrobe(model);
                // The anchor is doubled with x and z negated, e.g. (1, 2, 3) becomes (-2, 4, -6),
                // and set as the world position; assigning transform.parent afterwards keeps that
                // world position.
                Vector3 pos = new RalmeRel().LocalPostion(model.anchor);
                pos.x = -pos.x * 2;
                pos.y = pos.y * 2;
                pos.z = -pos.z * 2;
                gg.transform.position = pos;
                gg.transform.parent = _GG.transform;
            }
            return _GG.transform;
        }

        public void Load(string url, bool log = false)
        {
            // The flag is written to PlayerPrefs, so later reads of "garvedex_logs" follow the log
            // argument of the latest call.
            PlayerPrefs.SetInt("garvedex_logs", (log) ? 1 : 0);
            GG_JSON _JSON = LoadJSON(url);

            if (PlayerPrefs.GetInt("garvedex_logs") == 1) //输出日志
                柜柜.Log("机柜正在加载!");

            // Unity's component-to-bool test is false when the component is missing, so the script
            // is added at runtime and the GetComponent below finds it.
            if (!Camera.main.GetComponent<RalmeRelClass>())
            {
                if (PlayerPrefs.GetInt("garvedex_logs") == 1) //输出日志
                    柜柜.Error("请在主摄像头中添加脚本“RalmeRelClass”，以避免丢失一些数据。目前“RalmeRelClass”是在运行时自动添加的，但您可能会在输出中丢失一些数据");

                Camera.main.gameObject.AddComponent<RalmeRelClass>();
            }

            RalmeRelClass GGClass = Camera.main.GetComponent<RalmeRelClass>();
            GGClass.Json_Data = _JSON;
            GameObject _GG = new GameObject("柜柜");

            foreach (GG_Model model in _JSON.models)
            {
                GameObject gg = Wardrobe(model);
                Vector3 pos = new RalmeRel().LocalPostion(model.anchor);
                pos.x = -pos.x * 2;
                pos.y = pos.y * 2;
                pos.z = -pos.z * 2;
                gg.transform.position = pos;
                gg.transform.parent = _GG.transform;
            }

            // Meshes is gathered while the wardrobes are still under _GG. Wardrobe names every
            // model object "Wardrobe", so the loop below detaches them all and _GG ends with no
            // children, while GG_Model still refers to it.
            GGClass.GG_Model = _GG;
            GGClass.Meshes = GetMeshes(_GG.transform);

            if (PlayerPrefs.GetInt("garvedex_logs") == 1) //输出日志
                柜柜.Log("Cabinet Loaded");

            // Each wardrobe is unparented and moved to (width, 0, -2*depth), overwriting the
            // anchor-based position set above. The anchor-based position was set earlier. A copy
            // of the children is walked, since changing a child's parent while walking the
            // transform itself skips siblings.
            foreach (Transform tsf in _GG.transform.Cast<Transform>().ToList())
            {
                if (tsf.name == "Wardrobe")
                {
                    GG_Model_Data data = tsf.GetComponent<GG_Model_Data>();
                    // Uses the model's raw sizes: width 60 and depth 30 give (60, 0, -60). With no
                    // parent the local position is the world position, and rotation is reset to
                    // identity.
                    Vector3 apos = new Vector3(data.width, 0, -data.depth * 2);
                    tsf.parent = null;
                    tsf.localPosition = apos;
                    tsf.localRotation = Quaternion.identity;
                }
            }
        }

        /// <summary>
        /// Reparents the children of a Drawer or WLineBottom object onto that object's own parent;
        /// any other name is left as is.
        /// </summary>
        private void AddExtra(Transform parent)
        {
            if (parent.name == "Drawer" || parent.name == "WLineBottom")
            {
                foreach (Transform son in parent.transform)
                {
                    son.parent = parent.parent;
                }
            }
        }

        /// <summary>
        /// A 180-degree turn about y.
        /// </summary>
        public Quaternion CameraAngle()
        {
            return Quaternion.Euler(0, 180.0f, 0);
        }

        /// <summary>
        /// Shifts AbsoluteCentroid along +z by camera_distance, e.g. (1, 2, 3) with the default 10
        /// gives (1, 2, 13).
        /// </summary>
        public Vector3 Centroid(Transform root, float camera_distance = 10f)
        {
            Vector3 pos = AbsoluteCentroid(root);
            pos = new Vector3(pos.x, pos.y, pos.z + camera_distance);
            return pos;
        }

        /// <summary>
        /// Sums the world positions of the direct children, adds the recursive result for each
        /// child that has children, and divides by childCount + 1. Two leaf children at (2,0,0) and
        /// (4,0,0) give (6,0,0) / 3 = (2,0,0). A root with no children returns zero.
        /// </summary>
        public Vector3 AbsoluteCentroid(Transform root)
        {
            Vector3 pos = Vector3.zero;
            if (root.childCount > 0)
            {
                foreach (Transform child in root)
                {
                    pos += child.transform.position;
                    if (child.childCount > 0)
                    {
                        pos += AbsoluteCentroid(child);
                    }
                }
                pos = pos / (root.childCount + 1);
            }
            return pos;
        }

        /// <summary>
        /// The root's direct children are not tested themselves; only their descendants are
        /// searched.
        /// </summary>
        List<MeshRenderer> GetMeshes(Transform root)
        {
            List<MeshRenderer> meshes = new List<MeshRenderer>();
            foreach (Transform node in root)
            {
                setMeshes(node, meshes);
            }
            return meshes;
        }

        /// <summary>
        /// A node named "Front Face" or "Side Face" is skipped with its whole subtree; other nodes
        /// are tested and then searched depth-first.
        /// </summary>
        void setMeshes(Transform node, List<MeshRenderer> meshes)
        {
            foreach (Transform snode in node.transform)
            {
                if (snode.name != "Front Face" && snode.name != "Side Face")
                {
                    if (haveMeshRenderer(snode))
                    {
                        meshes.Add(snode.GetComponent<MeshRenderer>());
                    }
                    setMeshes(snode.transform, meshes);
                }
            }
        }

        /// <summary>
        /// "Part Hole" is excluded even if it has a renderer, though setMeshes still searches its
        /// children.
        /// </summary>
        bool haveMeshRenderer(Transform node)
        {
            if (node.name == "Part Hole")
                return false;

            if (node.GetComponent<MeshRenderer>())
            {
                return true;
            }
            else
                return false;
        }

        #region **_START: Private Function

        // Process json and remove
        private string ProcessJSON(string json_data)
        {
            json_data = json_data.Replace("\"none\"", "null"); // 将 "none" 替换为空值（如果有）
            return json_data;
        }

        public enum DoorType
        {
            板式门,
            玻璃门,
            吸塑门,
            None
        }

        private GameObject Wardrobe(GG_Model model)
        {
            // anchor must have at least three comma parts, parsed with the invariant culture. Fewer
            // parts throw IndexOutOfRange.
            string[] anchor_str = model.anchor.Split(',');

            string name = "Wardrobe";
            string str_x = anchor_str[0];
            string str_y = anchor_str[1];
            string str_z = anchor_str[2];

            float anchor_x = float.Parse(str_x, CultureInfo.InvariantCulture);
            float anchor_y = float.Parse(str_y, CultureInfo.InvariantCulture);
            float anchor_z = float.Parse(str_z, CultureInfo.InvariantCulture);

            Vector3 anchor = new Vector3(anchor_x, anchor_y, anchor_z);

            GameObject _Model = new GameObject(name);
            // The attached GG_Model_Data is where the detach loop in the string Load reads width
            // and depth.
            _Model.AddComponent<GG_Model_Data>().setData(model);
            // Set while the object has no parent, so this is its world position; the string
            // loaders overwrite it.
            _Model.transform.localPosition = anchor;

            // model.children must not be null, since foreach over a null array throws.
            foreach (Children ch in model.children)
            {
                Plank(ch, _Model);
            }
            return _Model;
        }

        /// <summary>
        /// Builds one object for Child under Parent and recurses into Child's children with that
        /// object as their parent. Ignore and Flume create nothing, so their whole subtree is
        /// skipped. Plank parts get SetEdgeAngle only when rotateEdge is set, after BoxGeometry has
        /// placed them; curved parts always go through LastCurve.
        /// </summary>
        private void Plank(Children Child, GameObject Parent)
        {
            GameObject Part = null;
            RalmeRel RalmeRel = new RalmeRel();

            PartAdjustment PartAdjustment = new PartAdjustment();

            // GetPartType may rename Child or clear its children, so it must run before
            // Child.children is read below.
            switch (GetPartType(Child, Parent).partType)
            {
                case PartType.Parent:
                    Part = RalmeRel.AddEmptyGameObject(Child.partName);
                    RalmeRel.SetParent(Child, Part, Parent);
                    break;
                case PartType.Plank:
                    Part = RalmeRel.BoxGeometry(Child, Parent);
                    if (Child.rotateEdge != null)
                    {
                        PartAdjustment.SetEdgeAngle(Part, Parent, Child);
                    }
                    break;
                case PartType.CurvePlank:
                    Part = RalmeRel.CurveGeometry(Child, Parent);
                    PartAdjustment.LastCurve(Part, Parent, Child);
                    break;
                case PartType.Door:
                    Part = RalmeRel.BoxGeometry(Child, Parent);
                    break;
                case PartType.Flume:
                    break;
            }

            if (Part != null && Child.children != null)
            {
                foreach (Children ch in Child.children)
                {
                    Plank(ch, Part);
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order and later ones can override earlier ones: a missing anchor
        /// or axis gives Ignore, a flume or cooker matCode gives Flume, "Handle" gives Ignore, a
        /// curve gives CurvePlank (Plank under WineRack), and non-empty children give Parent;
        /// otherwise Plank, or Door for "SingleDoor", stays. A "SingleDoor" that keeps door-like
        /// children therefore ends as Parent.
        /// </summary>
        private DefineType GetPartType(Children Child, GameObject parent)
        {
            if (Child.partName == null)
            {
                Child.partName = "NoName";
            }

            if (Child.anchor == null || Child.axis == null)
            {
                return new DefineType() { partType = PartType.Ignore };
            }

            string partName = Child.partName;
            string parentName = parent.name;
            string materialCode = Child.matCode == null ? "none" : Child.matCode.ToLower();

            DefineType defineType = new DefineType();

            // True only when lastCurve has at least one vertex and the name is not exactly "Door";
            // a "SingleDoor" can still become a curve here, overriding Door.
            bool isCurvePlank = Child.lastCurve != null ? Child.lastCurve.vertex != null && Child.lastCurve.vertex.Count > 0 && partName != "Door" : false;

            if (materialCode.Contains("singleflume") || materialCode.Contains("doubleleflume") || materialCode.Contains("cooker"))
            {
                defineType.partType = PartType.Flume;
                return defineType;
            }

            if (partName == "SingleDoor")
            {
                bool have_childDoor = false; //子级是否有门
                string handleType = Child.handleType;
                string handleStyle = Child.style;

                // Child.children must not be null here. The loop stops at the first child whose
                // name contains "平" or "门"; if none does, the flag stays false.
                foreach (Children sChild in Child.children)
                {
                    string pName = sChild.partName;
                    if (pName == null)
                        pName = "NoName";
                    have_childDoor = pName.Contains("平") || pName.Contains("门");
                    if (have_childDoor)
                        break;
                }
                if (!have_childDoor)
                {
                    // An empty array stops Plank from building sub-parts and keeps the children
                    // check below false, so the type stays Door.
                    Child.children = new Children[0];
                }

                defineType.partType = PartType.Door;
            }
            else if (partName == "Handle")
            {
                defineType.partType = PartType.Ignore;
                return defineType;
            }

            if (isCurvePlank)
            {
                if (parentName == "WineRack")
                {
                    defineType.partType = PartType.Plank; //红酒架的背板是弯曲的,为了在下部分给处理,所以设置为平面
                }
                else
                {
                    defineType.partType = PartType.CurvePlank;
                }

                return defineType;
            }


            if (Child.children != null && Child.children.Length != 0)
            {
                defineType.partType = PartType.Parent;
                return defineType;
            }

            return defineType;
        }

        /// <summary>
        /// Result of GetPartType; a new instance starts as Plank with DoorType.None, which is what
        /// an entry that matches no rule returns.
        /// </summary>
        public class DefineType
        {
            public PartType partType;
            public DoorType doorType;
            public GameObject dependPart; //依赖关系，比如将机柜隔板孔摆放好之后克隆一份隔板

            public DefineType()
            {
                partType = PartType.Plank;
                doorType = DoorType.None;
            }
        }

        #endregion // **_END: Private Function
        #region **_START: Public Enum

        /// <summary>
        /// Only Parent, Plank, CurvePlank and Door lead Plank to create an object.
        /// </summary>
        public enum PartType
        {
            Parent,
            Plank,
            CurvePlank,
            Door,
            Flume,
            Ignore
        }
        #endregion // **_END: Public Enum
    }
}
