/*
 * Inspector-facing types for the cabinet scene. Materials, DoorHandles and Flumes each pair an
 * enum tag with an asset, and Textures groups four string lists that start empty. RalmeRelClass
 * sits on the main camera, where RalmeRelModel stores the parsed JSON, the built root and the
 * collected renderers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace RALMEREL
{
    [System.Serializable]
    public class Materials
    {
        public MaterialType 材料类型;
        public Material 物体;

        /*
        *** 材料类型
        */
        public enum MaterialType
        {
            玻璃,
            衣架,
            洞,
            内部视图
        }
    }

    [System.Serializable]
    public class DoorHandles
    {
        public HandleType 把手类型;
        public GameObject 物体;

        /*
        *** 把手类型
        */
        public enum HandleType
        {
            内嵌拉手,
            单孔拉手,
            普通拉手,
            长拉手1,
            长拉手2
        }
    }

    [System.Serializable]
    public class Flumes
    {
        public KitchenItems 厨房用品的类型;
        public GameObject 物体;

        /*
        *** 厨房用品的类型
        */
        public enum KitchenItems
        {
            SingleFlume,
            DoubleFlume,
            Cooker
        }
    }

    [System.Serializable]
    public class Textures
    {
        public List<string> texImgs;
        public List<string> ids;
        public List<string> pids;
        public List<string> dfigs;

        public Textures()
        {
            texImgs = new List<string>();
            ids = new List<string>();
            pids = new List<string>();
            dfigs = new List<string>();
        }
    }

    [AddComponentMenu("柜柜/柜柜对象")]
    /*
    *** RalmeRel Class For Mono
    */
    public class RalmeRelClass : MonoBehaviour
    {
        //仅用于展示的数据。当您改变它时，它将不起任何作用！
        [Header("只读变量。这些变量可以在运行时使用")]
        public GameObject GG_Model;
        /// <summary>
        /// Set by both string loaders in RalmeRelModel; GG_Model and Meshes are set only by Load.
        /// </summary>
        public GG_JSON Json_Data;
        public List<MeshRenderer> Meshes;

        /// <summary>
        /// Lets plain classes with no MonoBehaviour of their own start a coroutine on this
        /// component; it runs only while this component's GameObject is active.
        /// </summary>
        public void _StartCoroutine(IEnumerator iEnumerator)
        {
            StartCoroutine(iEnumerator);
        }
    }

}
