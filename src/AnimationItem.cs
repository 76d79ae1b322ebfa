/*
 * Destroys a picked-up item once its pickup animation finishes: a Spine event handler, subscribed
 * in Start and removed in OnDisable, waits for an "End" event and then calls the sibling GetItem
 * component.
 */
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

public class AnimationItem : MonoBehaviour
{
    SkeletonAnimation skeAnim;
    GetItem gi;

    static Dictionary<string, int> ri;

    private void Awake()
    {
        
        skeAnim = GetComponent<SkeletonAnimation>();
        gi = GetComponent<GetItem>();
    }
    // Start is called before the first frame update
    void Start()
    {
        skeAnim.state.Event += HandleEvent;
       
    }
    private void OnDisable()
    {
        skeAnim.state.Event -= HandleEvent;

    }
    private void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        switch (e.Data.Name)
        {
            case "End":
                // An "End" event fired by any other animation is ignored, so only the pickup
                // animation destroys the item.
                if(skeAnim.AnimationName == "item_pick")
                {
                    gi.DestroyItem();
                }
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
       
    }
}
