/*
 * Serializable holders for CAD drawing data: lists of objects or transforms for the inspector, 2D
 * lines as two Vector2 points, 3D lines as two transforms, and MonoBehaviour records that attach
 * line data to a GameObject through setData.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZALBEREX
{
    [System.Serializable]
    public class Series
    {
        public List<GameObject> Data = new List<GameObject>();
    }

    [System.Serializable]
    public class CADSeries
    {
        public List<Transform> Series = new List<Transform>();
    }

    [System.Serializable]
    public class TestList
    {
        public List<GameObject> list = new List<GameObject>();
    }

    [System.Serializable]
    public class Lines2D
    {
        public Vector2 start;
        public Vector2 end;
    }

    [System.Serializable]
    public class Lines2DData : MonoBehaviour
    {
        public Transform joint;
        public Transform hittedAt;
        public Vector3 _3D_Position;

        public void setData(Transform joint, Transform hittedAt, Vector3 _3D_Position)
        {
            this.joint = joint;
            this.hittedAt = hittedAt;
            this._3D_Position = _3D_Position;
        }
    }

    [System.Serializable]
    public class Lines3D
    {
        public Transform start;
        public Transform end;
    }

    [System.Serializable]
    public class Lines3DData : MonoBehaviour
    {
        public Transform joint;
        public Transform _2D_Start;
        public Transform _2D_End;

        /// <summary>
        /// Sets only joint; _2D_Start and _2D_End keep whatever the inspector or other code
        /// assigns.
        /// </summary>
        public void setData(Transform joint)
        {
            this.joint = joint;
        }
    }
}
