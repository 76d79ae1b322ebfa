/*
 * Keeps at most one instance of a prefab as a child of this transform, with zero local position,
 * identity rotation and unit scale.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
    public InvBaseItem.Slot slot;
    GameObject mPrefab;
    GameObject mChild;

    public GameObject Attach(GameObject prefab)
    {
        // A repeat call with the same prefab returns the current child untouched; any other prefab
        // destroys the old child before building the new one.
        if (mPrefab != prefab)
        {
            mPrefab = prefab;

            if (mChild != null)
            {
                Destroy(mChild);
            }

            if (mPrefab != null)
            {
                Transform t = transform;
                mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
                Transform ct = mChild.transform;
                ct.parent = t;
                ct.localPosition = Vector3.zero;
                ct.localRotation = Quaternion.identity;
                ct.localScale = Vector3.one;
            }
        }
        return mChild;
    }
}
