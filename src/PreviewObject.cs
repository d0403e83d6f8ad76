/*
 * Colors a build-placement preview green or red depending on what its trigger overlaps. Trigger
 * enter and exit events keep a list of overlapping colliders on layers 9 and 20 and a flag for
 * layer 4. CheckIsBuildeble applies a per-sort rule to that list, the flag and the list of the
 * PreviewObject in childCollider, then paints every direct child of graphics. An instance with
 * second set to true only collects contacts and never evaluates itself in Update, but its col can
 * still be read by any instance whose childCollider points to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PreviewObject : MonoBehaviour
{
    /// <summary>
    /// Loaded once in Awake from a Resources folder; the cast yields null if the asset is missing
    /// or is not a Material.
    /// </summary>
    private Material previewRed;
    private Material previewGreen;
    [HideInInspector]
    public List<Collider> col = new List<Collider>();

    /// <summary>
    /// Set to 4 when a layer-4 collider enters and reset to 0 on any layer-4 exit, so leaving one
    /// of two overlapping layer-4 colliders clears it.
    /// </summary>
    private LayerMask checkLayer;

    public bool isBuildable;

    public bool second;
    /// <summary>
    /// Read by every sort except foundation, so it must be assigned for those sorts or the check
    /// throws.
    /// </summary>
    public PreviewObject childCollider;
    public Transform graphics;

    public ObjectSorts sort;

    private void Awake()
    {
        previewRed = Resources.Load("Materials/PreviewRed", typeof(Material)) as Material;
        previewGreen = Resources.Load("Materials/PreviewGreen", typeof(Material)) as Material;
    }

    void Update()
    {
        if (second == false)
        {
            CheckIsBuildeble();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 9 || other.gameObject.layer == 20)
        {
            col.Add(other);
        }
        if (other.gameObject.layer == 4)
        {
            checkLayer = 4;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == 9 || other.gameObject.layer == 20)
        {
            col.Remove(other);
        }
        if (other.gameObject.layer == 4)
        {
            checkLayer = 0;
        }
    }
    /// <summary>
    /// Each case tests exact counts; for example, a roof with col empty, childCollider.col holding
    /// 2 and checkLayer at 0 becomes buildable, but the same counts with checkLayer at 4 do not.
    /// </summary>
    public void CheckIsBuildeble()
    {
        switch (sort)
        {
            case ObjectSorts.foundation:
                if (col.Count == 0 && checkLayer == 4)
                {
                    isBuildable = true;
                }
                else
                {
                    isBuildable = false;
                }
                break;
            case ObjectSorts.roof:
                if (col.Count == 0 && childCollider.col.Count >= 2 && checkLayer != 4)
                {
                    isBuildable = true;
                }
                else
                {
                    isBuildable = false;
                }
                break;

            case ObjectSorts.wall:
                if (col.Count == 0 && childCollider.col.Count >= 1)
                {
                    isBuildable = true;
                }
                else
                {
                    isBuildable = false;
                }
                break;

            case ObjectSorts.ladder:
                if (col.Count == 0 && childCollider.col.Count > 1)
                {
                    isBuildable = true;
                }
                else
                {
                    isBuildable = false;
                }
                break;
            case ObjectSorts.defense:
                if (col.Count == 0 && childCollider.col.Count == 1 && checkLayer == 4)
                {
                    isBuildable = true;
                }
                else
                {
                    isBuildable = false;
                }
                break;
            case ObjectSorts.bridge:
                if (col.Count == 0 && childCollider.col.Count >= 1 && checkLayer == 4)
                {
                    isBuildable = true;
                }
                else
                {
                    isBuildable = false;
                }
                break;
            // Unlike most sorts, hoist needs exactly one contact of its own rather than none, plus
            // at least three in childCollider.
            case ObjectSorts.hoist:
                if (col.Count == 1 && childCollider.col.Count >= 3)
                {
                    isBuildable = true;
                }
                else
                {
                    isBuildable = false;
                }
                break;
            case ObjectSorts.hoist_area:
                if (col.Count == 0 && childCollider.col.Count > 0 && checkLayer != 4)
                {
                    isBuildable = true;
                }
                else
                {
                    isBuildable = false;
                }
                break;
            case ObjectSorts.fence:
                // Fence needs exactly one own contact and none in the child.
                if (col.Count == 1 && childCollider.col.Count == 0)
                {
                    isBuildable = true;
                }
                else
                {
                    isBuildable = false;
                }
                break;
            case ObjectSorts.decoration:
                if (col.Count == 0 && childCollider.col.Count > 0)
                {
                    isBuildable = true;
                }
                else
                {
                    isBuildable = false;
                }
                break;

            default:
                if (col.Count == 0 && childCollider.col.Count > 0)
                {
                    isBuildable = true;
                }
                else
                {
                    isBuildable = false;
                }
                break;
        }
        // Iterating a Transform visits only its direct children, and each one needs a Renderer or
        // the assignment throws.
        if (isBuildable == true)
        {
            foreach (Transform g in graphics)
            {
                g.GetComponent<Renderer>().material = previewGreen;
            }
        }
        else
        {
            foreach (Transform g in graphics)
            {
                g.GetComponent<Renderer>().material = previewRed;
            }
        }
    }
}
