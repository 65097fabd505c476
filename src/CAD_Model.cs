/*
 * Stores a Transform list; setProfile keeps the caller's list reference rather than a copy.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CAD_Model : MonoBehaviour
{
    public List<Transform> polyPoints;
    public void setProfile(List<Transform> polyPoints) {
        this.polyPoints = polyPoints;
    }
}
