// Stand-in for the GL line-drawing helper that CAD_Class looks up on its camera; none of its
// members is called, so it draws nothing.
using UnityEngine;

public class GLDebug : MonoBehaviour
{
}
