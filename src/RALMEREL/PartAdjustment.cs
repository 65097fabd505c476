/*
 * Positions and rotates parts built from Children data relative to their parent, keyed by a
 * lowercase "parent axis.child axis" string. LastCurve resets a part's scale, rebuilds its local
 * position from the anchor and picks one fixed rotation and offset per key. SetHandle parents a
 * handle, scales it to 0.25 and places it by percentages of the doubled size via iLength.
 * SetEdgeAngle tilts a plank that is already placed by rotateAngle. Each method creates its own
 * RalmeRel helper and replaces the whole local rotation rather than composing with it.
 */
using UnityEngine;

namespace RALMEREL
{
    /*
    *** 说明
    *** 部件变形或旋转
    *** 使用XYZ轴调整部件的
    *** 位置和旋转
    */
    public class PartAdjustment
    {
        /// <summary>
        /// Rebuilds the part's local transform from scratch: scale goes back to 1, the anchor gives
        /// a base position, and the axis key picks one rotation and offset. Sizes from json_data
        /// are doubled before use, so a width of 30 shifts by 60. A key that matches no case leaves
        /// all three angles at 0 and the part at the anchor-based position.
        /// </summary>
        public void LastCurve(GameObject part, GameObject parent, Children json_data)
        {
            RalmeRel RalmeRel = new RalmeRel();
            string part_axis = json_data.axis;
            // The key is the parent axis, then a dot, then the child axis, both lowercased, so
            // parent "X" and child "-Y" give "x.-y", which the switch reads as one case.
            string part_axisParent_axis = RalmeRel.ParentAxis(parent).ToLower() + "." + part_axis.ToLower();
            string anchor = json_data.anchor;
            float width = json_data.width * 2, height = json_data.height * 2, depth = json_data.depth * 2;
            float x_angle = 0f, y_angle = 0f, z_angle = 0f;

            float pThick = RalmeRel.GetMin(json_data, 2);

            // The anchor is doubled and x and z are negated, e.g. an anchor position of (5, 1, 2)
            // starts the part at (-10, 2, -4).
            Vector3 anchor_position = RalmeRel.LocalPostion(anchor) * 2;
            float px = -anchor_position.x, py = anchor_position.y, pz = -anchor_position.z;

            // Read before any change and used only by the "-z.-y" case, which takes z from the
            // current local position instead of the anchor.
            Vector3 original_position = part.transform.localPosition;
            part.transform.localScale = new Vector3(1, 1, 1);

            switch (part_axisParent_axis)
            {
                case "x.-x":
                    y_angle = 90;
                    px -= pThick;
                    break;
                case "x.-y":
                    x_angle = 90;
                    py += pThick;
                    break;
                case "x.-z":
                    x_angle = 180;
                    py += height;
                    // pThick counts as three halves here, e.g. pThick 2 moves z by 3.
                    pz += 3 * pThick / 2;
                    break;
                case "-x.-x":
                    y_angle = 90;
                    z_angle = 180;

                    px -= width;
                    py += height;
                    pz += depth;
                    break;
                case "-x.-y":
                    x_angle = -90;
                    y_angle = 180;
                    px -= width;
                    py -= pThick / 2;
                    break;
                case "-x.-z":
                    z_angle = 180;
                    px -= width;
                    py += height;
                    pz -= pThick / 2;
                    break;
                case "y.-x":
                    y_angle = 90;
                    z_angle = 90;
                    py += height;
                    px -= pThick;
                    break;
                case "y.y":
                    x_angle = 90;
                    break;
                case "y.-y":
                    x_angle = 90;
                    y_angle = 90;
                    px -= width;
                    break;
                case "y.z":
                    z_angle = 90;
                    py += height;
                    break;
                case "y.-z":
                    z_angle = 90;
                    py += height;
                    break;
                case "z.-x":
                    y_angle = -90f;
                    z_angle = 180;
                    py += height;
                    pz += pThick;
                    break;
                case "z.y":
                    x_angle = 90f;
                    z_angle = -90f;
                    px -= width;
                    break;
                case "z.-y":
                    x_angle = 90f;
                    z_angle = -90f;
                    py += pThick * 2;
                    px -= width;
                    break;
                case "z.z":
                    x_angle = 180f;
                    y_angle = 180f;
                    py += height;
                    px -= width;
                    break;
                case "-z.-y":
                    x_angle = 90;
                    z_angle = 90;
                    py += pThick;
                    // Unlike the other cases this replaces pz outright: current z 3 and depth 5
                    // (doubled to 10) give 13, and the anchor z is dropped.
                    pz = original_position.z + depth;
                    break;
            }

            // Unity's Euler applies z, then x, then y, so cases that set two angles, such as
            // "-x.-y", depend on that order.
            part.transform.localRotation = Quaternion.Euler(new Vector3(x_angle, y_angle, z_angle));

            part.transform.localPosition = new Vector3(px, py, pz);
        }

        /// <summary>
        /// Makes handle a child of parent, then sets uniform scale, rotation and local position
        /// from Child's doubled size and opening side. Child.openway must not be null, because
        /// ToLower is called on it. Default example: width 40 (80), height 20 (40) and depth 10
        /// (20) give px = -80 + 12 = -68, py = 20 and pz = 20 + 20 = 40.
        /// </summary>
        public void SetHandle(Transform handle, Transform parent, Children Child)
        {
            // Parent is set first, so the local values below are measured in parent's space.
            handle.parent = parent;
            RalmeRel ralmerel = new RalmeRel();
            string part_axisParent_axis = ralmerel.ParentAxis(parent.gameObject).ToLower() + "." + Child.axis.ToLower();
            //打开方式， right/left/none
            string openWay = Child.openway.ToLower();
            float width = Child.width * 2, height = Child.height * 2, depth = Child.depth * 2;
            float width_padding = 15, depth_padding = 100, scale = 0.25f;

            float x_angle = 0f, y_angle = 0f, z_angle = 0f;
            float px = -width + iLength(width_padding, width), py = height / 2, pz = depth + iLength(depth_padding, depth);
            // Only the "x.x" key turns the handle, by -90 degrees about y, and only that key moves
            // the left and right placements along z.
            if (part_axisParent_axis == "x.x")
            {
                y_angle = -90;
            }
            switch (openWay)
            {
                case "right":
                    if (part_axisParent_axis == "x.x")
                    {
                        // With width 80 and depth 20: px = -80 - 80 = -160 and pz = 20 - 3 = 17.
                        px = -width - iLength(depth_padding, width);
                        pz = depth - iLength(width_padding, depth);
                    }
                    else
                    {
                        // Other keys only move x to 15 percent of width, e.g. -12 for width 80,
                        // and keep the default y and z.
                        px = -iLength(width_padding, width);
                    }
                    break;
                // Outside "x.x" the left side keeps the default position; "none" or any other
                // value does the same for every key.
                case "left":
                    if (part_axisParent_axis == "x.x")
                    {
                        px = -width - iLength(depth_padding, width);
                        pz = iLength(width_padding, depth);
                    }
                    break;
                default:
                    break;
            }

            handle.localScale = new Vector3(scale, scale, scale);
            handle.transform.localRotation = Quaternion.Euler(new Vector3(x_angle, y_angle, z_angle));
            handle.localPosition = new Vector3(px, py, pz);
        }

        /// <summary>
        /// Tilts a part that is already placed, starting from its current local position rather
        /// than the anchor, so it must run after the call that positions it. Nothing changes when
        /// rotateAngle is 0. rotateEdge is compared case-sensitively, unlike the axis key.
        /// </summary>
        public void SetEdgeAngle(GameObject part, GameObject parent, Children jsonData)
        {
            RalmeRel RalmeRel = new RalmeRel();
            string part_axisParent_axis = RalmeRel.ParentAxis(parent).ToLower() + "." + jsonData.axis.ToLower();

            if (jsonData.rotateAngle != 0)
            {
                float angle = jsonData.rotateAngle;
                string side = jsonData.rotateEdge;

                float x_angle = 0, y_angle = 0, z_angle = 0;

                float xthick = RalmeRel.GetMin(jsonData, 2);

                Vector3 position = part.transform.localPosition;

                float px = position.x, py = position.y, pz = position.z;

                // For "right" only four keys tilt; any other key resets the rotation to zero and
                // keeps the position.
                switch (side)
                {
                    case "right":
                        switch (part_axisParent_axis)
                        {
                            case "-x.y":
                                x_angle = angle;
                                py = py - xthick;
                                break;
                            case "-x.-y":
                                x_angle = angle;
                                py = py - xthick;
                                break;
                            case "z.y":
                                z_angle = angle;
                                py = py + xthick / 2;
                                break;
                            case "z.-y":
                                z_angle = angle;
                                py = py + xthick / 2;
                                break;
                        }
                        break;
                    case "left":
                        if (part_axisParent_axis == "-x.y" || part_axisParent_axis == "-x.-y")
                        {
                            x_angle = -angle;
                            // Uses the raw sizes: width 10, depth 8 and xthick 2 move y by -20 and
                            // z by 4 + 3 = 7.
                            py = py - jsonData.width * 2;
                            pz = pz + jsonData.depth / 2 + 3 * xthick / 2;
                        }
                        break;
                    case "auto":
                        if (part_axisParent_axis == "-x.y" || part_axisParent_axis == "-x.-y")
                        {
                            z_angle = angle;
                        }
                        break;
                    // Any other side value rotates about z whatever the key.
                    default:
                        z_angle = angle;
                        break;
                }

                part.transform.localRotation = Quaternion.Euler(new Vector3(x_angle, y_angle, z_angle));
                part.transform.localPosition = new Vector3(px, py, pz);
            }
        }

        /// <summary>
        /// Returns displacement percent of length, e.g. iLength(15, 80) = 12 and iLength(100, 20) =
        /// 20.
        /// </summary>
        private float iLength(float displacement, float length)
        {
            return displacement * length / 100;
        }
    }
}
