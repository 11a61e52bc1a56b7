/*
 * Fades a MeshRenderer's material colour from From to To along the base tween's curve. Rollback
 * restores the colour captured in Awake.
 */
using UnityEngine;
using DG.Tweening;

public class TweenCurveMeshColor : TweenCurve
{
    [SerializeField] protected MeshRenderer target;
    public Color From = Color.white;
    public Color To = new Color(1f, 1f, 1f, 0f);

    Color origin;

    private void Awake()
    {
        // Awake runs before Start can autoplay, so this holds the material's colour before any
        // fade.
        origin = target.material.color;
    }
    #region override

    protected override void OnUpdate(float factor)
    {
        // At factor 0 the colour is From and at factor 1 it is To. By default that is white fading
        // to fully transparent white.
        target.material.color = Color.Lerp(From, To, factor);
    }

    protected override bool OnPlay()
    {
        return true;
    }

    protected override void OnStop()
    {
    }

    public override void Rollback()
    {
        target.material.color = origin;
    }

    #endregion
}
