/*
 * Tracks post-effect components placed on the camera that was Camera.main when OnInit ran.
 */
using System.Collections.Generic;
using UnityEngine;

public class PostEffectManager : BaseManager
{
    public Camera cam;
    private List<PostEffectsBase> postEffectList;
    public PostEffectManager(GameFacade facade) : base(facade)
    {
    }

    public override void OnInit()
    {
        base.OnInit();
        cam = Camera.main;
        postEffectList = new List<PostEffectsBase>();
    }

    public PostEffectsBase AddPostEffect(PostEffectType type) {
        PostEffectsBase post = null;
        switch (type)
        {
            case PostEffectType.Mask:
                // Only Mask is handled, so any other type adds null to the list and returns null.
                post = cam.transform.TryGetComponent<Mask>();
                break;
        }
        postEffectList.Add(post);
        return post;
    }

    public void RemoveEffect(PostEffectsBase post) {
        Object.Destroy(post);
        postEffectList.Remove(post);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Clearing the list leaves the components on the camera; only RemoveEffect destroys one.
        postEffectList.Clear();
    }
}
