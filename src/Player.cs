/*
 * Runs the player avatar of a web-throwing stage: a touch drag picks a direction and draws an aim
 * line, and releasing it throws the web, raycasts for a target and lets the player be pulled until
 * the web lets go. Control flows OnTouchUp → StartMove → ThrowWeb → DrawWeb → PlayerWeb.Move. Its
 * catch callback starts Move, whose finish is CatchThrow → CatchThrow2, and CatchThrow2's finish
 * clears isFly. The coroutine handles throwCo and moveCo are what Die and StopPlay stop, and
 * moveSpeed and fireSpeed are scaled during play and restored by ResetState. Deaths from
 * colliders, crushing or a successful hit all pass through OnPlayerDie, which immortality can
 * refuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RootMotion.FinalIK;
using UnityEngine;

/// <summary>
/// The avatar's model, web look and immortality come from Resources prefabs picked by the saved
/// selection.
/// </summary>
public class Player : MonoBehaviour
{
    [SerializeField]
    private float moveSpeed;
    [SerializeField] 
    private float fireSpeed;
    [SerializeField]
    private float catchSpeed;
    [SerializeField]
    public float fireMaxLength;
    [SerializeField] 
    private float handReachDistance;
    [SerializeField]
    private GameObject handTarget;
    [SerializeField]
    private float openPlayerMoveMin;
    
    /// <summary>
    /// Number of the loaded character prefab; LoadSelected compares it with the saved choice and
    /// CatchThrow2 switches on it.
    /// </summary>
    private int characterNo = 1;
    private Character character;
    private PlayerWeb playerWeb;
    private MyLineRenderer webAim;
    private WebFire webFire;
    private CharacterFace face;
    private CharacterProperty property;
    private Rigidbody rigidBody;
    private FullBodyBipedIK ikBody;
    private Animator animator;

    public bool IsAttackStart => attackStart;
    public int GetMoveCount => moveCount;

    private bool isMirror = false;
    /// <summary>
    /// True from a released throw until CatchThrow2's finish; while set, CanThrow is false, so no
    /// second throw can start.
    /// </summary>
    private bool isFly = false;
    private bool isBottom = false;
    private bool isTop = false;
    private bool isLeft = false;
    private bool isRight = false;
    private bool isAttackSuccess = false;
    private bool isTouchDown = false;
    private bool isPlayerMove = false;

    private Vector3 currentWebStartPoint;
    private Vector3 touchDownCenter;
    
    private PlayerWebTargetInfo targetInfo = new PlayerWebTargetInfo();

    private Dictionary<Transform, RaycastHit> cutObjectList = new Dictionary<Transform, RaycastHit>();
    private List<PlayerHitCollider> hitColliderList = new List<PlayerHitCollider>();
    private PlayerHitCollider headCollider;
    /// <summary>
    /// Non-null while ThrowWeb runs; the catch callback and CatchThrow2's final step both do
    /// nothing while it is set.
    /// </summary>
    private Coroutine throwCo = null;
    private Coroutine moveCo = null;
    private Vector3 currentMoveDir;
    private bool attackStart = false;
    /// <summary>
    /// Cleared by StartMove and set by CatchThrow; Move reads it to pick the swing timing and the
    /// speed boost.
    /// </summary>
    private GameObject lastAttachTarget = null;

    private int moveCount = 0;

    /// <summary>
    /// Filled by PlayerWeb's catch callback; Attack can overwrite its target, and Move treats a
    /// null targetObject as a hit that ends in OnPlayerDie.
    /// </summary>
    private PlayerWebTargetInfo attachTarget;
    private GameObject lastCollisionEnemy = null;
    
    protected bool die = false;
    public bool IsDie => die;

    private Coroutine slowCo = null;
    private bool immortal = false;

    /// <summary>
    /// The speeds set in the scene; each stage starts from them again.
    /// </summary>
    private float sceneMoveSpeed, sceneFireSpeed;

    public void SetImmortal(bool enable)
    {
        immortal = enable;
    }

    public bool IsImmortal => immortal;

    /// <summary>
    /// The player of the scene, for the enemies' aim.
    /// </summary>
    public static Player instance;

    public Animator GetAnimator => animator;

    private Vector3 currentTouchPos;
    /// <summary>
    /// Sound id of the current throw, -1 before the first; CatchThrow2 and StopPlay stop it by this
    /// id.
    /// </summary>
    private int fireSound = -1;

    /// <summary>
    /// A throw needs a living player who is not already flying, inside a loaded stage.
    /// </summary>
    private bool CanThrow => die == false && isFly == false && StageManager.Instance.GetCurrentStage() != null;

    /// <summary>
    /// The scene speeds are saved here, before any Slow or boost can scale them. playerWeb.webFire
    /// is read at once, so a PlayerWeb child must exist.
    /// </summary>
    protected void Awake()
    {
        instance = this;
        sceneMoveSpeed = moveSpeed;
        sceneFireSpeed = fireSpeed;
        rigidBody = GetComponent<Rigidbody>();
        playerWeb = GetComponentInChildren<PlayerWeb>();
        webFire = playerWeb.webFire;

        // Passing true includes inactive children, so colliders enabled later also know the
        // player.
        foreach (var c in GetComponentsInChildren<PlayerDieCollider>(true))
            c.SetPlayer(this);
    }

    private void Start()
    {
        LoadSelected();
    }

    /// <summary>
    /// Loads the character and web selected in the saved data, when they are not the ones shown.
    /// </summary>
    private void LoadSelected()
    {
        var user = UserDataManager.Instance;
        // A web change alone still reloads the character, because both must match for the early
        // return.
        if (character != null && characterNo == user.GetSelectCharacterNo && character.WebNo == user.GetSelectWebNo)
            return;

        // LoadCharacter ends by applying the prefab's own web, so the saved web has to be loaded
        // after it to take effect.
        LoadCharacter(user.GetSelectCharacterNo);
        LoadWeb(user.GetSelectWebNo);
    }

    private void Update()
    {
        if (character != null)
            UpdateAnimState();
    }

    /// <summary>
    /// Loads "Characters/Player/Player_" plus the number (2 gives "Player_2"). A missing prefab
    /// logs an error and returns false, leaving the current character in place.
    /// </summary>
    public bool LoadCharacter(int characterNo)
    {
        var prefab = Resources.Load<GameObject>("Characters/Player/Player_" + characterNo);

        if (prefab == null)
        {
            Debug.LogError("Player is null : " + characterNo);
            return false;
        }

        Destroy(gameObject.transform.Find("Chaactor")?.gameObject);

        character = Instantiate(prefab, transform).GetComponent<Character>();
        // The instance gets the same name that the Find above searches for, so the next load can
        // remove it.
        character.name = "Chaactor";
        character.transform.localPosition = Vector3.zero;
        character.transform.localRotation = Quaternion.identity;

        this.characterNo = characterNo;

        hitColliderList.Clear();
        hitColliderList = character.ColliderParent.GetComponentsInChildren<PlayerHitCollider>().ToList();
        
        headCollider = character.PlayerHitColliderHead;
        // The head only reacts to obstacles. Body colliders pass every contact to
        // OnTriggerEnter(point, collider), which decides what kills.
        headCollider.onPlayerEnter = (point, c) =>
        {
            var obs = c.tag == Tags.Obstacle;
            
            if (obs && die == false)
            {
                OnPlayerDie();
            }
        };

        foreach (var hit in hitColliderList)
        {
            hit.SetPlayer(this);
            hit.onPlayerEnter = (point, c) =>
            {
                OnTriggerEnter(point, c);
            };
        }
        
        animator = character.GetComponent<Animator>();
        ikBody = character.GetComponent<FullBodyBipedIK>();
        webAim = character.GetComponent<MyLineRenderer>();
        // A character without its own MyLineRenderer uses the aim line of the PlayerWeb.
        if (webAim == null)
            webAim = playerWeb.webAim;
        face = character.GetComponentInChildren<CharacterFace>();
        property = character.GetComponent<CharacterProperty>();
        // An immortal character makes the player immortal.
        SetImmortal(property != null && property.IsImmortal());

        character.UpdateCapsuleColliderRadius();
        LoadWeb(character.WebNo);

        return true;
    }

    public void LoadWeb(int webNo)
    {
        // Web numbers are zero-padded to two digits (3 becomes "PlayerWeb_03"), while character
        // prefabs use the bare number.
        // The web prefab only lends its material; the player's own PlayerWeb throws it.
        playerWeb.material = Resources.Load<GameObject>("Characters/Player/PlayerWeb_" + webNo.ToString("D2")).GetComponent<PlayerWeb>().material;
        character.WebNo = webNo;
        playerWeb.WebNo = webNo;

        // Only faces of type WEB take the web material; other parts of the model keep theirs.
        foreach (var face in character.Faces)
        {
            if (face.Type == CharacterPart.PartType.WEB)
                face.Renderer.material = playerWeb.material;
        }
    }
    /// <summary>
    /// Puts the player back into the state of a fresh level; LoadSelected runs first, so the flags
    /// and IK below act on the character that will be shown.
    /// </summary>
    public void ResetState()
    {
        LoadSelected();
        // die is cleared here so the next level can report a death again; a dead player stays
        // dead on the result screen.
        die = false;
        attackStart = false;

        moveCount = 0;
        
        currentWebStartPoint = Vector3.zero;
        touchDownCenter = Vector3.zero;

        character?.InitAttachTarget();

        isMirror = false;
        isFly = false;
        isBottom = false;
        isTop = false;
        isLeft = false;
        isRight = false;
        isAttackSuccess = false;
        isTouchDown = false;
        isPlayerMove = false;

        ikBody.solver.rightHandEffector.target = null;

        // Slow must be stopped before the speeds are restored, or its pending ×4 would run on the
        // restored values: a scene speed of 10 would become 40.
        slowCo?.Stop(this);
        slowCo = null;
        moveSpeed = sceneMoveSpeed;
        fireSpeed = sceneFireSpeed;

        foreach (var renderer in transform.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            // Reading renderer.material gives each renderer its own material instance, so the
            // threshold is set per renderer and not on the shared asset.
            renderer.material.SetFloat("_Threshold", 0f);
        }
    }
    
    public void SetInitPosition(GameObject startPos)
    {
        character.SetControllerCenter(Vector3.zero);

        transform.position = startPos.transform.position;
        transform.rotation = startPos.transform.rotation;
    }

    /// <summary>
    /// On the ground, MoveSpeed eases toward 1 or 0 by 15% of the gap each frame (0 → 0.15 → 0.2775
    /// when moving). In flight it drops by 90% a frame (1 → 0.1 → 0.01).
    /// </summary>
    private void UpdateAnimState()
    {
        face.UpdateState(isMirror, isBottom, isTop, isLeft, isRight);

        if (isFly == false)
        {
            animator.SetFloat("MoveSpeed", Mathf.Lerp(animator.GetFloat("MoveSpeed"), isPlayerMove ? 1 : 0, 0.15f));

            return;
        }

        animator.SetFloat("MoveSpeed", Mathf.Lerp(animator.GetFloat("MoveSpeed"), 0, 0.9f));
    }

    public void StartHandPos()
    {
        // Binds the IK right hand to a finger bone found by a fixed path in the loaded rig;
        // ResetState, Die and CatchThrow2 unbind it.
        ikBody.solver.rightHandEffector.target = character.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Bip001 R Finger1/IK_Hand_R_Finger_0");
        ikBody.solver.iterations = 10;
        ikBody.solver.IKPositionWeight = 1;
    }

    public void UpdateHandPos(Vector3 target)
    {
        // If target equals the handTarget position, normalizing gives zero and the hand offset
        // becomes zero.
        var dir = (target - handTarget.transform.position).normalized;
        ikBody.solver.rightHandEffector.positionOffset = dir * handReachDistance;
    }
    
    private void SetWebStartPoint()
    {
        currentWebStartPoint = character.leftHand.transform.position;
    }

    public Vector3 GetWebStartPoint()
    {
        return currentWebStartPoint;
    }
    
    public void OnTouchDown(Vector3 pos)
    {
        isPlayerMove = false;
        isTouchDown = true;
        touchDownCenter = pos;
    }

    public void OnTouchMove(Vector3 pos)
    {
        // A drag only counts after a touch-down; with openPlayerMoveMin 50, a drag of 30 units
        // keeps isPlayerMove false.
        var isMove = isTouchDown && (touchDownCenter - pos).magnitude > openPlayerMoveMin;
        isPlayerMove = isMove;

        // The drag from where the touch went down is the throw direction; the aim line shows it.
        currentTouchPos = (pos - touchDownCenter).normalized;
        if (isMove && CanThrow)
        {
            SetWebStartPoint();
            webAim.DrawLine(currentWebStartPoint, currentWebStartPoint + currentTouchPos * fireMaxLength, true, false);
        }
    }

    /// <summary>
    /// Releasing a drag past the threshold throws the web in the drag direction, once a stage is
    /// loaded; the next throw waits until this one has let go.
    /// </summary>
    public void OnTouchUp(Vector3 pos)
    {
        // Read before OnTouchUp() below, which clears isPlayerMove.
        var fire = isPlayerMove && CanThrow;

        OnTouchUp();
        webAim.Clear();

        if (fire)
        {
            // Set before the throw starts, so touches during the flight cannot throw again.
            isFly = true;
            StartMove(() => CatchThrow(() => isFly = false));
        }
    }

    /// <summary>
    /// Ends a touch without throwing; the overload with a position also uses it.
    /// </summary>
    public void OnTouchUp()
    {
        isPlayerMove = false;
        isTouchDown = false;
        touchDownCenter = Vector3.zero;
    }

    /// <summary>
    /// Any hit on the environment, wall, dynamic or enemy layers sets isBackgroundHit, and the
    /// target becomes the hit point nearest the player's own position. With no hit, a wall ray at
    /// EnvironmentY height is tried; failing that, the point fireMaxLength along dir.
    /// </summary>
    private void DrawWeb(Vector3 startPoint, Vector3 dir, Action finish)
    {
        Vector3 target;
        
        var hit = new RaycastHit();
        // colliderIndex is how many release callbacks must come back before the pooled lists are
        // returned; with 3, only the third call frees them.
        var colliderIndex = Pooler.Rays(out var colliders, out var background, out var enemy, out var moveTarget);
        var layerMask = (1 << LayerMask.NameToLayer(Layers.Environment)) | (1 << LayerMask.NameToLayer(Layers.Wall)) | (1 << LayerMask.NameToLayer(Layers.Dynamic)) | (1 << LayerMask.NameToLayer(Layers.Enemy));
        var backgroundRaycast = Physics.RaycastAll(new Ray(startPoint, dir), fireMaxLength, layerMask).ToList();

        var isBackgroundHit = backgroundRaycast.Count > 0;
        var isEnemyHit = false;

        RaycastHit enemyHit = new RaycastHit();
        RaycastHit backgroundHit = new RaycastHit();

        foreach (var r in backgroundRaycast)
        {
            if (r.transform.gameObject.layer == LayerMask.NameToLayer(Layers.Enemy))
            {
                enemyHit = r;
                isEnemyHit = true;
            }
        }

        if (isBackgroundHit)
        {
            backgroundHit = backgroundRaycast.OrderBy(h => (h.point - transform.position).sqrMagnitude).First();
            enemyHit = new RaycastHit();
            isEnemyHit = false;
        }
        else if (isEnemyHit)
        {
            backgroundHit = new RaycastHit();
        }

        string debugStr = "";
        if (isEnemyHit)
        {
            target = enemyHit.point;
            
            debugStr = enemyHit.transform.name;
        }
        else
        {
            var origin = new Vector3(startPoint.x, Layers.EnvironmentY, startPoint.z);

            if (isBackgroundHit)
            {
                target = backgroundHit.point;
                
                debugStr = backgroundHit.transform.name;
            }
            else
            {
                var isPlane = Physics.Raycast(new Ray(origin, dir), out hit, fireMaxLength, 1 << LayerMask.NameToLayer(Layers.Wall));

                target = isPlane ? hit.point : origin + dir * fireMaxLength;
            }
        }
       
        
        print(debugStr);

        playerWeb.Move(
            playerWeb.MakeAttackCapsule((target - startPoint).magnitude),
            startPoint,
            dir,
            backgroundRaycast,
            enemy,
            moveTarget,
            colliders,
            isEnemyHit,
            enemyHit,
            moveSpeed,
            fireSpeed,
            fireMaxLength,
            target,
            release =>
            {
                // The prefix decrement makes the count reach zero exactly once, so the lists are
                // released once.
                if (--colliderIndex == 0)
                {
                    print((target - startPoint).magnitude);
                    
                    Pooler.Release(enemy);
                    Pooler.Release(background);
                    Pooler.Release(colliders);
                    Pooler.Release(moveTarget);
                }
            },
            attachTarget =>
            {
                // A catch reported while ThrowWeb is still running is dropped.
                if (throwCo != null)
                    return;
                
                attackStart = false;
                
                this.attachTarget = attachTarget;
                print($"===============CATCH {attachTarget.targetObject.name} {attachTarget.catchObject?.name}");
                moveCo = this.Run(Move(finish), false);
            });
    }

    public void StartMove(Action finish)
    {
        lastAttachTarget = null;

        SetWebStartPoint();
        // The direction is copied now, so drags during the throw animation do not steer this web.
        var touchPos = currentTouchPos;

        attackStart = true;
        animator.SetBool("isThrow", true);
        fireSound = SoundManager.Instance.Play(SoundType.WebThrow);
        throwCo = this.Run(ThrowWeb(() =>
        {
            DrawWeb(currentWebStartPoint, touchPos, finish);

            // throwCo is cleared only after DrawWeb returns, so a catch reported during that call
            // hits the throwCo check and is dropped.
            throwCo = null;
        }));
    }

    private IEnumerator ThrowWeb(Action finish)
    {
        webFire.SetActive(true);
        // The flight covers fireSpeed units. The second EaseQuadratic argument is fireSpeed /
        // fireMaxLength: fireSpeed 5 and fireMaxLength 20 give 0.25.
        var endPoint = webFire.transform.position + webFire.transform.forward * fireSpeed;

        var distance = Vector3.Distance(webFire.transform.position, endPoint);
        var startPoint = webFire.transform.position;
        
        yield return Functions.EaseQuadratic(update => webFire.transform.position = Vector3.Lerp(startPoint, endPoint, update), distance / fireMaxLength);
        webFire.SetActive(false);
        
        animator.SetBool("isThrow", false);

        finish();
    }

    private IEnumerator Move(Action finish)
    {
        // A swing target skips Slow and shortens the hand reach to 0.8 of catchSpeed.
        var isSwingHit = lastAttachTarget != null && lastAttachTarget.tag == Tags.WebSwingTarget;

        // After a previous catch, each further move multiplies moveSpeed by 1.5; the next stage
        // starts from the scene's speed again (ResetState).
        if (lastAttachTarget != null)
            moveSpeed *= 1.5f;

        var prefab = EffectManager.Instance.GetEffect(EffectManager.EffectType.Hit);
        {
            prefab.transform.position = ikBody.solver.rightHandEffector.bone.position + ikBody.solver.rightHandEffector.positionOffset;
            prefab.transform.rotation = transform.rotation;

            prefab.SetActive(true);
            // The hit effect is shown for a single frame, then handed back to the EffectManager.
            this.Run(this.WaitEndOfFrame(() => EffectManager.Instance.ReturnEffect(prefab)), false);
        }

        if (isSwingHit == false)
            slowCo = this.Run(Slow());

        // The hand reaches toward the attach point while the web pulls.
        yield return Functions.EaseQuadratic(update =>
        {
            if (playerWeb.CurrentAttachTarget != null)
                UpdateHandPos(playerWeb.CurrentAttachTarget.transform.position);
        }, catchSpeed * (isSwingHit ? 0.8f : 1f));

        var isPlayerCollide = false;
        // Attack can leave targetObject null before this point; that counts as success and sends
        // the player into OnPlayerDie.
        isAttackSuccess = attachTarget.targetObject == null;

        if (isAttackSuccess)
        {
            isPlayerCollide = true;
            animator.SetBool("isThrow", false);
        }
        
        print("===============move result " + ((playerWeb.CurrentAttachTarget == null) ? "null" : playerWeb.CurrentAttachTarget.name));

        attackStart = false;
        
        print("=====================1");
        if (isPlayerCollide)
        {
            print("=====================2");
            // In this tutorial case the move ends at once on death, with no wait and no finish
            // call.
            if (PlayerPrefs.GetString("Tutorial", "") == "1" && PlayerPrefs.GetInt("TutorialCount") == 0 && moveCount == 1)
            {
                OnPlayerDie();
                yield break;
            }
            
            print("=====================3");
            // Yielding OnPlayerDie's bool result waits one frame before die is checked.
            yield return OnPlayerDie();
            
            print("=====================4");
            // finish runs only if the player survived (immortal).
            if (die == false)
                finish?.Invoke();
        }
        else
        {
            finish?.Invoke();
        }
    }

    private Direction GetDirection(Vector3 dir)
    {
        // A dot product above 0.5 means within 60° of the axis. Forward maps to up, and any
        // direction near no axis falls back to down. For example, (0.6, 0, 0.8) gives 0.6 against
        // right and is right.
        return
            Vector3.Dot(Vector3.left, dir) > 0.5f ? Direction.left :
            Vector3.Dot(Vector3.right, dir) > 0.5f ? Direction.right :
            Vector3.Dot(Vector3.forward, dir) > 0.5f ? Direction.up :
            Vector3.Dot(Vector3.back, dir) > 0.5f ? Direction.down : Direction.down;
    }

    public void CatchThrow(Action finish)
    {
        lastAttachTarget = attachTarget.targetObject;

        // The web's input y is negated into the move direction, with z fixed at 0; GetMoveDir
        // returns this value.
        currentMoveDir = new Vector3(playerWeb.InputDir.x, -playerWeb.InputDir.y, 0);

        // The web is released at the next frame; the throw goes on only if it was still holding.
        this.Run(this.AtNextFrame(
            () => playerWeb.BeRelease(release =>
            {
                if (release)
                {
                    this.Run(CatchThrow2(finish));
                }
            })), false);
    }

    private IEnumerator CatchThrow2(Action finish)
    {
        yield return new WaitForEndOfFrame();
        
        this.Run(this.WaitEndOfFrame(() =>
        {
            webFire.transform.position = playerWeb.transform.position;
            webFire.transform.rotation = playerWeb.transform.rotation;

            webFire.SetActive(false);
            SoundManager.Instance.StopSND(fireSound);
            
            webFire.SetActive(true);
            SoundManager.Instance.Play(SoundType.Move);

            animator.Play("Web_Loop");
        }), false);
        
        // Characters 1 to 4 replace 0.8 with 35/60 ≈ 0.583 s; any other number keeps 0.8.
        var character2Release = 1.0f - 0.2f;

        switch (characterNo)
        {
            case 1:
                character2Release = (74f - 39f) / 60f;
                break;
            case 2:
                character2Release = (74f - 39f) / 60f;
                break;
            case 3:
                character2Release = (74f - 39f) / 60f;
                break;
            case 4:
                character2Release = (74f - 39f) / 60f;
                break;
        }
        
        yield return this.WaitEndOfFrame(() => webAim.Clear());

        // After 0.07 s the web flash ends and moveCount is raised; the next wait covers the rest
        // of character2Release, about 0.513 s for characters 1 to 4.
        yield return this.WaitForSeconds(0.07f, () =>
        {
             webFire.SetActive(false);
            
            moveCount++;
        });
        
        yield return this.WaitForSeconds(character2Release - 0.07f, () =>
        {
            // The current move speed is passed as the name of a new GameObject's transform; a
            // target with no BeFired receiver is skipped.
            attachTarget.targetObject?.SendMessage("BeFired", new GameObject("Speed:" + moveSpeed).transform, SendMessageOptions.DontRequireReceiver);

            // Undoes the earlier increment but never goes below 1: 1 becomes 2 and then 1 again,
            // and 0 becomes 1 and then stays 1.
            moveCount = Math.Max(1, moveCount - 1);

            // If a new throw has started meanwhile, the hand, the animation and isFly are left to
            // that throw.
            if (throwCo != null)
                return;
            
            playerWeb.Play("Web_" + playerWeb.WebNo.ToString("D2"));
            ikBody.solver.rightHandEffector.target = null;
            
            finish();
        });
    }

    public Vector3 GetMoveDir()
    {
        return currentMoveDir;
    }

    /// <summary>
    /// Returns false and changes nothing while immortal; otherwise it marks death and stops the
    /// throw, the move and the web.
    /// </summary>
    public bool Die(Vector3 dir)
    {
        if (IsImmortal)
            return false;
        
        die = true;
        attackStart = false;
        
        webFire.SetActive(false);

        throwCo?.Stop(this);
        throwCo = null;

        moveCo?.Stop(this);
        moveCo = null;
        
        ikBody.solver.rightHandEffector.target = null;

        playerWeb.Clear();

        foreach (var renderer in transform.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            renderer.material.SetFloat("_Threshold", 0f);
        }
        
        return true;
    }

    /// <summary>
    /// Ends the run through the stage flow unless the player is immortal, who shows the immortal
    /// effect instead; false when the player lives on.
    /// </summary>
    public bool OnPlayerDie()
    {
        if (Die(currentMoveDir) == false)
        {
            SoundManager.Instance.Play(SoundType.HitImmortal);
            Functions.PlayEffect(EffectManager.EffectType.Immortal, transform.position);
            return false;
        }

        SoundManager.Instance.Play(SoundType.DiePlayer);
        // The stage is ended only after a real death, never for an immortal hit.
        StageManager.Instance.GetCurrentStage().ClearStage(false, false);
        return true;
    }

    /// <summary>
    /// Unity's own trigger message on this object does nothing; contacts come through the
    /// two-argument overload.
    /// </summary>
    public void OnTriggerEnter(Collider collider) {}
    
    public void OnTriggerEnter(Vector3 point, Collider collider)
    {
        if (Pooler.IsPooling(collider))
            return;
        
        // Pooled colliders are ignored. A collider tagged Enemy is type 0, a name starting
        // "Rig_RPG-7_v3" is type 1 and everything else is type 2; only types 0 and 1 can kill.
        if ((collider.name.StartsWith("Rig_RPG-7_v3") || collider.name.StartsWith("LeftHand") || collider.name.StartsWith("RightHand")) || Functions.IsTaggedEnemy(collider.gameObject))
        {
            var type = collider.tag == Tags.Enemy ? 0 : -1;
            
            if (type < 0)
                type = collider.name.StartsWith("Rig_RPG-7_v3") ? 1 : 2;

            switch (type)
            {
                case 0:
                case 1: // rpg
                    if (die == false)
                    {
                        OnPlayerDie();
                    }
                    
                    break;
            }
        }
    }

    public void OnTriggerExit2(Collider collider)
    {
        // When the remembered enemy, or its transform, leaves, that object is switched back on and
        // forgotten.
        if (lastCollisionEnemy != null && (collider == lastCollisionEnemy || collider == lastCollisionEnemy.transform))
        {
            lastCollisionEnemy.SetActive(true);

            lastCollisionEnemy = null;
        }
    }

    public bool AttackEnable()
    {
        // False once Move has counted a hit, until ResetState clears it.
        return isAttackSuccess == false;
    }

    public void Attack(GameObject target)
    {
        // Move checks targetObject after its hand-reach ease, so a call here decides how that move
        // ends.
        attachTarget.targetObject = target;
    }
    
    /// <summary>
    /// Quarters both speeds for 0.2 s and then multiplies them by 4. Other scaling in between
    /// survives: 8 → 2 → ×1.5 = 3 → 12, the same as 8 × 1.5.
    /// </summary>
    private IEnumerator Slow()
    {
        moveSpeed *= 0.25f;
        fireSpeed *= 0.25f;
        
        yield return new WaitForSeconds(0.2f);

        moveSpeed *= 4f;
        fireSpeed *= 4f;
    }

    public void CheckCrushed(GameObject collider)
    {
        if (collider.CompareTag(Tags.Enemy))
        {
            // The Enemy component may sit on a parent of the tagged collider.
            var enemyComponent = collider.GetComponentInParent<Enemy>();
            
            // Only living enemies cause death. Other enemy tags are ignored.
            if (enemyComponent != null && enemyComponent.IsDie == false)
            {
                OnPlayerDie();
            }
        }
    }

    /// <summary>
    /// Stops the web, the throw and its sound, and the move without marking death; unlike Die, it
    /// leaves the IK target and renderers untouched.
    /// </summary>
    public void StopPlay(bool clear)
    {
        playerWeb.Clear();

        throwCo?.Stop(this);
        throwCo = null;
        SoundManager.Instance.StopSND(fireSound);

        moveCo?.Stop(this);
        moveCo = null;
    }

    /// <summary>
    /// Waits the given seconds, runs result, then yields one more frame before ending.
    /// </summary>
    protected IEnumerator WaitNextFrame(float time, Action result)
    {
        yield return new WaitForSeconds(time);

        result();
        
        yield return null;
    }
}
