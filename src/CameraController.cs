/*
 * Moves a camera rig's transform through a scripted intro and then has it follow a target. Until
 * startPlay is set, LateUpdate only starts a one-time glide toward the zoomed view. ReadyPlay or
 * SetZoom then zoom in, and StartPlay (called directly or through StartPlayAfterZoomIn) runs a
 * two-phase zoom-out that ends by turning on follow mode. In follow mode LateUpdate eases
 * currentTarget toward the target minus distance, with x clamped to range. It writes that point to
 * the transform unless the zoom, zoomOut or shake flag shows that a coroutine owns the position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CameraController : MonoBehaviourSingleton<CameraController>
{
    [SerializeField] private Transform target;
    [SerializeField] private Vector2 range;
    [SerializeField] private float lerpTime;
    [SerializeField] private Vector3 distance;
    [SerializeField] private Vector3 distanceZoom;
    [SerializeField] private Vector3 distanceZoomOut;
    [SerializeField] private float zoomeinTime;
    [SerializeField] private float zoomeTime;
    [SerializeField] private float zoomeoutTime;
    [SerializeField] private float startZoomoutTime;
    [SerializeField] private float shakeAmount;
    [SerializeField] private float shakeDuration;

    private Camera camera;
    private Vector3 initPos;
    private bool startPlay = false;

    /// <summary>
    /// 0 until LateUpdate starts the intro CameraMove, then 1, so that glide starts only once.
    /// </summary>
    private int moveState = 0;
    private Coroutine cameraMoveCo;

    private Vector3 currentTarget;
    private Vector3 targetPoint;

    private bool zoom = false;
    private bool zoomOut = false;
    private Coroutine cameraZoomCo;
    private Coroutine startPlayCo;

    private bool shake = false;

    /// <summary>
    /// Fraction of the remaining gap closed on each LateUpdate in follow mode; it starts as
    /// lerpTime and SetTarget can replace it.
    /// </summary>
    private float cameraLerpTime;

    public override void Awake()
    {
        base.Awake();
        currentTarget = target.position - distance;
        // The intro glide in CameraMove starts from the main camera's position, read here before
        // Start adjusts the child camera.
        initPos = Camera.main.transform.position;
    }

    private void Start()
    {
        camera = GetComponentInChildren<Camera>();

        Vector3 temp = camera.transform.position;
        // Sets the child camera's world height to two units below the target, and the next lines
        // raise its pitch by 5 degrees.
        temp.y = target.transform.position.y -2;
        camera.transform.position = temp;

        temp = camera.transform.eulerAngles;
        temp.x += 5;
        camera.transform.eulerAngles = temp;

        cameraLerpTime = lerpTime;
    }

    private void Update()
    {
    }

    public void SetTarget(Vector3 point)
    {
        currentTarget = point - distance;
    }

    public void SetTarget(Transform target, float lerpTime = -1)
    {
        this.target = target;

        // -1 means keep the current follow speed.
        if(lerpTime != -1)
        {
            cameraLerpTime = lerpTime;
        }
    }

    private void LateUpdate()
    {
        if(!startPlay)
        {
            if (moveState == 0)
            {
                cameraMoveCo = StartCoroutine(CameraMove(target.position - distanceZoom));
                moveState = 1;
            }
            return;
        }

        targetPoint = target.position - distance;
        // The follow point's x stays inside range.
        targetPoint.x = GetAbsoluteValue(targetPoint.x);
        // Lerping by a fixed fraction per frame gives exponential easing: with cameraLerpTime 0.1,
        // a 10-unit gap shrinks to 9 after one frame and to 8.1 after two.
        currentTarget = Vector3.Lerp(currentTarget, targetPoint, cameraLerpTime);

        // During a shake, currentTarget keeps tracking but the shake coroutine owns the position;
        // it is written again once shake clears.
        if(shake)
        {
            return;
        }

        if(!zoom && !zoomOut)
        {
            transform.position = currentTarget;
        }
    }

    /// <summary>
    /// Clamps an x position into range (range.x the left limit, range.y the right).
    /// </summary>
    private float GetAbsoluteValue(float x)
    {
        return Mathf.Clamp(x, range.x, range.y);
    }

    private IEnumerator CameraMove(Vector3 targetView)
    {
        Vector3 origin = initPos;
        float f = 0f;
        while (f <= 1)
        {
            transform.position = Vector3.Lerp(origin, targetView, f);
            // f grows in real seconds, so the intro glide lasts about one second whatever the
            // fields are set to.
            f += Time.deltaTime;
            yield return null;
        }
        // The last step can stop short of 1, so the end position is set exactly.
        transform.position = targetView;
    }

    public void SetZoom()
    {
        zoom = true;
        cameraZoomCo = StartCoroutine(CameraZoom());
    }

    private IEnumerator CameraZoom()
    {
        Vector3 origin = transform.position;
        Vector3 targetPos = target.transform.position - distanceZoom;

        float f = 0;
        while(f <= 1)
        {
            transform.position = Vector3.Lerp(origin, targetPos, f);
            // The move takes zoomeinTime seconds; with 0.5, f reaches 1 after about half a second.
            f += Time.deltaTime / zoomeinTime;

            yield return null;
        }
        transform.position = target.transform.position - distanceZoom;
        // Clearing zoom hands the position back to LateUpdate once startPlay is set.
        zoom = false;
    }

    public void ReadyPlay(Vector3 stageDistance)
    {
        zoom = true;
        cameraZoomCo = StartCoroutine(CameraZoom());
    }

    public void StartPlay(Action finish)
    {
        zoom = true;
        StopCoroutine(cameraZoomCo);
        // Recomputed here because LateUpdate does not update currentTarget before startPlay, so
        // this value stays fixed as the end point of the zoom-out's second phase.
        currentTarget = target.position - distance;
        cameraZoomCo = StartCoroutine(CameraZoomOut(finish));
    }

    /// <summary>
    /// StartPlay once the zoom-in that ReadyPlay began has run; a newer call replaces a waiting one.
    /// </summary>
    public void StartPlayAfterZoomIn(Action finish)
    {
        if (startPlayCo != null)
            StopCoroutine(startPlayCo);
        startPlayCo = StartCoroutine(WaitZoomIn(cameraZoomCo));

        IEnumerator WaitZoomIn(Coroutine zoomIn)
        {
            // Yielding a Coroutine resumes only after that coroutine finishes, so StartPlay does
            // not cut the zoom-in short.
            yield return zoomIn;
            startPlayCo = null;
            StartPlay(finish);
        }
    }

    private IEnumerator CameraZoomOut(Action finish)
    {
        Vector3 origin = transform.position;
        Vector3 targetPos = target.position - distanceZoomOut;

        float f = 0;
        while (f <= 1)
        {
            transform.position = Vector3.Lerp(origin, targetPos, f);
            // The first phase uses zoomeinTime for its length.
            f += Time.deltaTime / zoomeinTime;

            yield return null;
        }
        transform.position = targetPos;
        zoom = false;

        // Pauses between reaching the zoomed-out view and easing back to the follow position.
        yield return new WaitForSeconds(startZoomoutTime);
        zoomOut = true;
        origin = transform.position;

        float t = 0;
        float s = zoomeoutTime;
        // The loop runs for zoomeoutTime seconds while t reaches 1 after zoomeTime seconds; Lerp
        // clamps t, so with zoomeTime 1 and zoomeoutTime 1.5 the camera arrives after one second
        // and holds for half a second.
        while(s > 0)
        {
            transform.position = Vector3.Lerp(origin, currentTarget, t);

            t += Time.deltaTime / zoomeTime;
            s -= Time.deltaTime;

            yield return null;
        }
        transform.position = currentTarget;
        zoomOut = false;
        startPlay = true;

        // Reached only when the zoom-out completes; StopZoomout ends it without calling this.
        finish?.Invoke();
    }

    public bool StopZoomout()
    {
        // Only the second zoom-out phase can be skipped; calls at other times return false and
        // change nothing.
        if(!zoomOut)
        {
            return false;
        }

        StopCoroutine(cameraZoomCo);
        zoomOut = false;
        startPlay = true;
        transform.position = currentTarget;
        return true;
    }

    public void Shake()
    {
        // A shake that is already running is neither restarted nor extended.
        if (shake == true)
        {
            return;
        }

        StartCoroutine(ShakeCamera(OnFinishShakeCamera));


        void OnFinishShakeCamera()
        {
            shake = false;
        }

    }

    private IEnumerator ShakeCamera(Action finish)
    {
        shake = true;
        Vector3 origin = transform.position;
        float currentTime = 0f;
        float strength;
        while (currentTime <= shakeDuration)
        {
            currentTime += Time.deltaTime;

            // Amplitude falls linearly to zero: with shakeAmount 0.4 and shakeDuration 1, strength
            // is 0.2 at half a second.
            strength = Mathf.Clamp(shakeAmount - (currentTime / shakeDuration) * shakeAmount, 0, shakeAmount);

            // Only x oscillates, at 30 radians per second around the position captured when the
            // shake started.
            transform.position = new Vector3(origin.x + Mathf.Sin(currentTime * 30) * strength, origin.y, origin.z);
            yield return null;
        }

        // Restores the position from before the shake; after finish clears shake, LateUpdate
        // writes currentTarget again.
        transform.position = origin;


        finish?.Invoke();
    }
}
