/*
 * Holds the data shapes for cabinet JSON and a small logging helper. GG_JSON, GG_Model, Children,
 * Holes, Center, LastCurve and CurveData are plain serializable classes that Json.NET fills by
 * matching field names. GG_Model_Data, Holes_Data and Children_Data are MonoBehaviour twins whose
 * setData copies a plain instance's fields onto a component, so the values travel with a
 * GameObject; arrays and nested objects are shared, not cloned. 柜柜 wraps log text in Unity
 * rich-text color tags.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RALMEREL
{
    public static class 柜柜
    {
        /// <summary>
        /// Example: Log("Loaded") prints "&lt;color=blue&gt;Loaded&lt;/color&gt;". The color is
        /// inserted as given, so it must be a name or hex value the console understands.
        /// </summary>
        public static void Log(string log, string color = "blue")
        {
            Debug.Log("<color=" + color + ">" + log + "</color>");
        }

        public static void Error(string log)
        {
            // Uses Debug.Log, so the message appears at info level and stands out only through the
            // red tag.
            Debug.Log("<color=red>" + log + "</color>");
        }
    }

    #region **_START: Data and Models
    /*
    *** start json_data region
    */
    [System.Serializable]
    public class GG_Model
    {
        public string partName;
        /// <summary>
        /// Comma-separated "x,y,z" text; Wardrobe parses the first three parts with the invariant
        /// culture.
        /// </summary>
        public string anchor;
        public string axis;
        public float width;
        public float height;
        public float depth;
        public Children[] children;
    }

    [System.Serializable]
    public class GG_Model_Data : MonoBehaviour
    {
        public string partName;
        public string anchor;
        public string axis;
        public float width;
        public float height;
        public float depth;
        public Children[] children;

        /// <summary>
        /// Array and string references are copied, so children is the same array as the model's.
        /// </summary>
        public void setData(GG_Model _Model)
        {
            this.partName = _Model.partName;
            this.anchor = _Model.anchor;
            this.axis = _Model.axis;
            this.width = _Model.width;
            this.height = _Model.height;
            this.depth = _Model.depth;
            this.children = _Model.children;
        }
    }

    [System.Serializable]
    public class GG_JSON
    {
        public string room;
        public GG_Model[] models;
    }

    /*
    *** end json_data region
    */
    [System.Serializable]
    public class Children
    {

        public string partName;
        public string anchor;
        public string axis;
        public string openway;
        public string texDir;//板式方向
        public string texImg;
        public string textureId;
        public string colorId;

        public string plankThick;
        public string matCode;

        public string rotateEdge; //上装
        public float width;
        public float height;
        public float depth;

        /// <summary>
        /// Initialised to empty, so a missing key leaves "" rather than null after deserialization.
        /// </summary>
        public string curveString = "";
        public float wrackRotate; //背后板角度旋转

        public float rotateAngle; //旋转角度

        /// <summary>
        /// Null when the key is absent. Plank then skips recursion, but GetPartType iterates the
        /// array for a "SingleDoor" entry.
        /// </summary>
        public Children[] children; //下一层

        public Holes[] holes; //正面孔
        public Holes[] sholes; //反面孔

        /// <summary>
        /// Null when absent; a non-null value with at least one vertex marks the entry as a curved
        /// plank in GetPartType.
        /// </summary>
        public LastCurve lastCurve; //折弯板

        //for handle
        public string handleType;

        //屉面板面样式
        public string style;
    }
    [System.Serializable]
    public class Holes
    {
        public string type;
        public string holeType;
        public float deep;
        public float diameter;
        public int side;
        public Center center;
        public Center ocenter; //钻孔渲染数据专用
        public Holes sideData; //钻孔渲染数据专用
    }

    [System.Serializable]
    public class Holes_Data : MonoBehaviour
    {
        public string type;
        public string holeType;
        public float deep;
        public float diameter;
        public int side;
        public Center center;
        public Center ocenter; //钻孔渲染数据专用
        public Holes sideData; //钻孔渲染数据专用

        /// <summary>
        /// Copies all eight fields; center, ocenter and sideData stay shared with holes.
        /// </summary>
        public void setData(Holes holes)
        {
            this.type = holes.type;
            this.holeType = holes.holeType;
            this.deep = holes.deep;
            this.diameter = holes.diameter;
            this.center = holes.center;
            this.ocenter = holes.ocenter;
            this.sideData = holes.sideData;
            this.side = holes.side;
        }
    }

    [System.Serializable]
    public class Center
    {
        public float x;
        public float y;
    }

    [System.Serializable]
    public class TextureStyle
    {
        public TextureMethod textureMethod;

        public enum TextureMethod
        {
            None,
            ID,
            Public,
            Door,
            Image
        }

        public TextureStyle()
        {
            // A new style starts at None until code sets a method.
            textureMethod = TextureMethod.None;
        }
    }

    [System.Serializable]
    public class Children_Data : MonoBehaviour
    {
        public string partName;
        public string anchor;
        public string axis;
        public string openway;
        public string texDir;
        public string texImg;
        public string textureId;
        public string colorId;
        public string plankThick;
        public string matCode;
        public string rotateEdge;
        public float width;
        public float height;
        public float depth;

        public string curveString = "";
        public float wrackRotate; //背后板角度旋转
        public float rotateAngle; //旋转角度

        public Children[] children; //下一层

        public LastCurve lastCurve; //折弯板
        /// <summary>
        /// Not set by setData, so it keeps its default None method.
        /// </summary>
        public TextureStyle TextureStyle = new TextureStyle();
        public string handleType;
        public string style;

        /// <summary>
        /// Children_Data has no hole fields, so holes and sholes are not carried over; children is
        /// shared with Child.
        /// </summary>
        public void setData(Children Child)
        {
            this.partName = Child.partName;
            this.anchor = Child.anchor;
            this.axis = Child.axis;
            this.width = Child.width;
            this.height = Child.height;
            this.depth = Child.depth;
            this.openway = Child.openway;
            this.texDir = Child.texDir;
            this.texImg = Child.texImg;
            this.textureId = Child.textureId;
            this.colorId = Child.colorId;
            this.plankThick = Child.plankThick;
            this.matCode = Child.matCode;
            this.rotateAngle = Child.rotateAngle;
            this.rotateEdge = Child.rotateEdge;
            this.wrackRotate = Child.wrackRotate;
            this.curveString = Child.curveString;
            this.lastCurve = Child.lastCurve;
            this.handleType = Child.handleType;
            this.style = Child.style;
            this.children = Child.children;
        }
    }

    [System.Serializable]
    public class LastCurve
    {
        /// <summary>
        /// Both lists start empty, so a count check needs no null test unless the JSON sets them to
        /// null.
        /// </summary>
        public List<CurveData> vertex = new List<CurveData>();
        public List<List<CurveData>> extras = new List<List<CurveData>>();
    }

    [System.Serializable]
    public class CurveData
    {
        public float x;
        public float y;
        public float b;
    }
    /*
    *** end class(Pure Data)
    */
    #endregion
}
