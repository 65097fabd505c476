/*
 * Each frame casts a ray along this object's forward axis, up to distance. It stores whether
 * anything was hit in hitting, and draws a white debug line to the hit point.
 */
using UnityEngine;

public class RayTest : MonoBehaviour
{
    public float distance = 1000;
    RaycastHit hit;                                   //发出射线信息
    public bool hitting;
    void Update()
    {
        //射线方向，由自己的位置向它正方向发射
        Ray r = new Ray(transform.position, transform.TransformDirection(Vector3.forward));

        //如果与物体碰撞，Raycast可以输出，碰撞信息。
        hitting = Physics.Raycast(r, out hit, distance);//输出碰撞信息

        if (hitting)
        {
            //如果碰到物体，射线则会显示出来，方便观察。
            Debug.DrawRay(r.origin, hit.point - r.origin, Color.white);//会打出一条射线
        }
    }
}
