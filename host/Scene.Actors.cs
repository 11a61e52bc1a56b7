// The start, actors part: the characters and webs the player loads by number, the enemy and the boss that the stages
// place, and the scene's player. Names used with `trigger <a> <b>`: the player "Player" (body), its "PlayerHead" and
// "PlayerBody" (on the loaded character), "PlayerDie" and the web's "WebAttack"; an enemy's own name (e.g. "Enemy1");
// a bullet "Rig_RPG-7_v3(Clone)".
using RootMotion.FinalIK;
using UnityEngine;

namespace Host
{
    public static partial class Scene
    {
        /// <summary>The enemy the stages place (a rifle enemy that patrols, shows its fan and fires), the boss with its
        /// two paths (children until it starts), and the scene's player.</summary>
        public static GameObject EnemyPrefab, BossPrefab, PlayerObject;
        /// <summary>
        /// The bullet each enemy's Weapon is given, so it has to exist before MakeEnemy runs.
        /// </summary>
        public static GameObject BulletPrefab;

        /// <summary>
        /// Works on CharacterPrefabs and WebPrefabs as they already are, and builds the enemies
        /// after BulletPrefab because MakeEnemy stores the bullet in each weapon.
        /// </summary>
        static partial void ActorPrefabs()
        {
            // Flesh out the services part's placeholder characters (same objects, so its lists keep them).
            for (int i = 0; i < CharacterCount; i++)
                MakeCharacter(CharacterPrefabs[i], i);
            // The immortal variant gets the same body as the numbered characters, paired with web
            // 0.
            MakeCharacter(ImmortalCharacterPrefab, 0);
            Set(ImmortalCharacterPrefab.GetComponent<CharacterProperty>(), "immortal", true);
            // Loading this resource path gives back this object, next to the numbered paths
            // registered for the others.
            UnityHost.RegisterResource("Characters/Player/Player_2000", ImmortalCharacterPrefab);
            for (int i = 0; i < WebCount; i++)
            {
                var web = WebPrefabs[i].GetComponent<PlayerWeb>();
                // Each web gets its own named material, e.g. web 3 gets "web_03".
                Set(web, "material", new Material { name = "web_" + i.ToString("D2") });
                // Every web prefab gets its own WebAttack trigger, just as the scene's web does
                // below.
                MakeWebAttack(web);
            }

            BulletPrefab = Obj("Rig_RPG-7_v3", null, typeof(BoxCollider), typeof(Rigidbody));
            BulletPrefab.tag = Tags.Missile;
            // As a trigger, the bullet reports contact through trigger events and does not collide
            // physically.
            BulletPrefab.GetComponent<BoxCollider>().isTrigger = true;

            // The boss starts from the same enemy build and is then extended.
            EnemyPrefab = MakeEnemy("Enemy", typeof(Enemy));
            BossPrefab = MakeEnemy("Boss", typeof(Boss));
            // MakeBoss looks up the "Model" child that MakeEnemy created, so it has to come after
            // it.
            MakeBoss(BossPrefab);
        }

        static partial void ActorObjects()
        {
            // The scene's player, with a body and capsule collider, tagged "Player".
            PlayerObject = Obj("Player", null, typeof(Player), typeof(Rigidbody), typeof(CapsuleCollider));
            PlayerObject.tag = "Player";
            // Kinematic, so physics never moves it and only scripts change its position.
            PlayerObject.GetComponent<Rigidbody>().isKinematic = true;
            var player = PlayerObject.GetComponent<Player>();
            // The player's tuning values: move, fire and catch speed, fire length, hand reach, and
            // the move threshold for opening.
            Set(player, "moveSpeed", 20f);
            Set(player, "fireSpeed", 3f);
            Set(player, "catchSpeed", 0.5f);
            Set(player, "fireMaxLength", 10f);
            Set(player, "handReachDistance", 0.3f);
            Set(player, "handTarget", Obj("HandTarget", PlayerObject.transform));
            Set(player, "openPlayerMoveMin", 20f);

            // The web's Animator is assigned last, after its aim, fire and attack parts are in
            // place.
            var web = Obj("PlayerWeb", PlayerObject.transform, typeof(PlayerWeb), typeof(Animator)).GetComponent<PlayerWeb>();
            var aim = Obj("WebAim", PlayerObject.transform, typeof(LineRenderer), typeof(WebAim)).GetComponent<WebAim>();
            // The aim line switches between these two materials and colours depending on whether a
            // move is possible; there is one mark for walls and one for enemies.
            Set(aim, "moveEnableMat", new Material { name = "aim_enable" });
            Set(aim, "moveDisableMat", new Material { name = "aim_disable" });
            Set(aim, "targetUIWall", Obj("TargetUIWall", aim.transform, typeof(MeshRenderer)));
            Set(aim, "targetUIEnemy", Obj("TargetUIEnemy", aim.transform, typeof(MeshRenderer)));
            Set(aim, "targetUIEnableColor", Color.green);
            Set(aim, "targetUIDisableColor", Color.red);
            var fire = Obj("WebFire", PlayerObject.transform, typeof(LineRenderer), typeof(WebFire)).GetComponent<WebFire>();
            // The fire line's tip is its own child object, hidden after 0.2 s.
            Set(fire, "tip", Obj("WebTip", fire.transform));
            Set(fire, "hideTime", 0.2f);
            Set(web, "webAim", aim);
            Set(web, "webFire", fire);
            MakeWebAttack(web);
            Set(web, "animator", web.GetComponent<Animator>());

            // A trigger box named "PlayerDie" under the player.
            var die = Obj("PlayerDie", PlayerObject.transform, typeof(PlayerDieCollider), typeof(BoxCollider));
            die.GetComponent<BoxCollider>().isTrigger = true;
        }

        /// <summary>A web's attack trigger, "WebAttack".</summary>
        static void MakeWebAttack(PlayerWeb web)
        {
            // A trigger capsule child of the web, stored as its attack capsule.
            var attack = Obj("WebAttack", web.transform, typeof(CapsuleCollider)).GetComponent<CapsuleCollider>();
            attack.isTrigger = true;
            Set(web, "attackCapsule", attack);
        }

        /// <summary>A player character: IK hand bone, ragdoll bodies, faces, body and web renderers, hit colliders
        /// (body under "Colliders", the head apart).</summary>
        static void MakeCharacter(GameObject go, int webNo)
        {
            // The placeholder already carries a Character from the services part; only the
            // animation, IK and property components are added here.
            foreach (var t in new[] { typeof(Animator), typeof(FullBodyBipedIK), typeof(CharacterProperty) })
                go.AddComponent(t);
            // Found on the same object, which is why the placeholder's existing Character matters.
            var character = go.GetComponent<Character>();
            var hips = Obj("Hips", go.transform, typeof(Rigidbody));
            // BodyCenter sits under Hips; both have rigidbodies for the ragdoll.
            var center = Obj("BodyCenter", hips.transform, typeof(Rigidbody));
            var handL = Obj("HandL", go.transform);
            // The left hand sits 0.3 to the left of the root and 1 up, and the web part hangs from
            // it.
            handL.transform.localPosition = new Vector3(-0.3f, 1f, 0f);
            var handR = Obj("HandR", go.transform);
            // The right-hand IK effector drives a bone object placed under HandR.
            go.GetComponent<FullBodyBipedIK>().solver.rightHandEffector.bone = Obj("HandBoneR", handR.transform).transform;
            var body = Obj("Body", go.transform, typeof(SkinnedMeshRenderer), typeof(MeshRenderer));
            var webPart = Obj("WebPart", handL.transform, typeof(MeshRenderer));
            var colliders = Obj("Colliders", go.transform);
            // Body hit colliders go under "Colliders", which becomes ColliderParent; the head
            // stays outside it and is referenced on its own.
            Obj("PlayerBody", colliders.transform, typeof(PlayerHitCollider), typeof(BoxCollider)).GetComponent<BoxCollider>().isTrigger = true;
            var head = Obj("PlayerHead", go.transform, typeof(PlayerHitCollider), typeof(BoxCollider));
            head.GetComponent<BoxCollider>().isTrigger = true;

            Set(character, "character", go);
            Set(character, "hips", hips);
            Set(character, "bodyCenter", center);
            Set(character, "leftHand", handL);
            Set(character, "rightHand", handR);
            Set(character, "head", head);
            SetLook(character, body.GetComponent<MeshRenderer>());
            Set(character, "ColliderParent", colliders);
            Set(character, "PlayerHitColliderHead", head.GetComponent<PlayerHitCollider>());
            // Two parts, the body's skinned renderer and the web part's renderer.
            Set(character, "faces", new[]
            {
                new CharacterPart { Type = CharacterPart.PartType.BODY, Renderer = body.GetComponent<SkinnedMeshRenderer>() },
                new CharacterPart { Type = CharacterPart.PartType.WEB, Renderer = webPart.GetComponent<MeshRenderer>() },
            });
            // Character i is paired with web i; the immortal one, as called above, gets 0.
            character.WebNo = webNo;
            MakeFace(go.transform);
        }

        /// <summary>The body renderer and its normal and see-through (ragdoll) materials.</summary>
        static void SetLook(Character character, MeshRenderer body)
        {
            Set(character, "meshRenderer", body);
            // Names follow the object, e.g. "Player_3_normal" and "Player_3_alpha".
            Set(character, "MaterialNormal", new[] { new Material { name = character.name + "_normal" } });
            Set(character, "MaterialAlpha", new[] { new Material { name = character.name + "_alpha" } });
        }

        static void MakeFace(Transform parent)
        {
            var face = Obj("Face", parent, typeof(CharacterFaceObject)).GetComponent<CharacterFaceObject>();
            // Each expression gets one inactive object, stored as a one-element array under the
            // field of that name.
            foreach (var type in new[] { "idle", "die", "win", "hit" })
            {
                var shown = Obj("Face_" + type, face.transform);
                shown.SetActive(false);
                Set(face, type, new[] { shown });
            }
        }

        /// <summary>An enemy: patrols 1 unit each way, stops 1 s at the ends showing its fan (the upper half circle of
        /// radius 6) and, with the player inside, fires 3 bullets.</summary>
        static GameObject MakeEnemy(string name, System.Type type)
        {
            // The enemy's components: attack settings, animation, kinematic physics and the two IK
            // solvers.
            var go = Obj(name, null, type, typeof(EnemyAttackInfo), typeof(Animator), typeof(Rigidbody), typeof(CapsuleCollider),
                typeof(AimIK), typeof(LookAtIK));
            go.tag = Tags.Enemy;
            // The layer is looked up by name at run time.
            go.layer = LayerMask.NameToLayer(Layers.Enemy);
            go.GetComponent<Rigidbody>().isKinematic = true;
            var enemy = go.GetComponent<Enemy>();

            var model = Obj("Model", go.transform);
            var hips = Obj("Hips", model.transform, typeof(Rigidbody));
            var center = Obj("Spine", hips.transform, typeof(Rigidbody));
            var weapon = Obj("Weapon", model.transform, typeof(Weapon));
            var firePos = Obj("FirePos", weapon.transform);
            // Bullets leave from 0.5 right and 1 up of the weapon.
            firePos.transform.localPosition = new Vector3(0.5f, 1f, 0f);
            // The hit body carries the Enemy tag as the root does.
            Obj("HitBody", model.transform, typeof(EnemyHitCollider), typeof(BoxCollider)).tag = Tags.Enemy;
            MakeFace(model.transform);
            var range = Obj("AttackRange", go.transform, typeof(EnemyAttackRange), typeof(MeshFilter), typeof(MeshRenderer));
            Set(range.GetComponent<EnemyAttackRange>(), "degreeResolution", 1f);
            // The range object starts inactive.
            range.SetActive(false);

            Set(enemy, "character", model);
            SetLook(enemy, Obj("Body", model.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>());
            Set(enemy, "hips", hips);
            Set(enemy, "bodyCenter", center);
            Set(enemy, "head", Obj("Head", model.transform));
            Set(enemy, "weapon", weapon);
            // Looks under Model for the face, so MakeFace must run before this line.
            Set(enemy, "face", model.GetComponentInChildren<CharacterFace>());
            Set(enemy, "attackFirePos", firePos);
            Set(enemy, "aim", go.GetComponent<AimIK>());
            Set(enemy, "lookAtik", go.GetComponent<LookAtIK>());

            var info = go.GetComponent<EnemyAttackInfo>();
            // Patrols between -1 and 1 at 1 unit per second and waits 1 s at each end.
            Set(info, "moveSpeed", 1f);
            Set(info, "moveLeftRange", -1f);
            Set(info, "moveRightRange", 1f);
            Set(info, "stopTime", 1f);
            Set(info, "weaponType", WeaponType.Rifle);
            // Fires within 6 units, with a fire degree of 360.
            Set(info, "fireDegree", 360f);
            Set(info, "fireDistance", 6f);

            var gun = weapon.GetComponent<Weapon>();
            Set(gun, "bullet", BulletPrefab);
            // Each volley fires 3 bullets spread over a fire degree of 20.
            Set(gun, "bulletCount", 3);
            Set(gun, "fireDegree", 20f);
            Set(gun, "firePos", firePos);
            return go;
        }

        /// <summary>The boss: its model spins (EnemyRotation), 3 HP slots, two paths of three points each. Path 1's points
        /// set speed, run animation, spin and camera, then the attack, then slow down and stand; path 2's turn faster
        /// the other way, jump, then slow.</summary>
        static void MakeBoss(GameObject go)
        {
            var boss = go.GetComponent<Boss>();
            // The spin is added to the Model made by MakeEnemy and starts disabled, turning at 90
            // when running.
            var rotation = go.transform.Find("Model").gameObject.AddComponent<EnemyRotation>();
            rotation.enabled = false;
            Set(rotation, "rotationSpeed", 90f);
            Set(boss, "enemyRotation", rotation);
            // The boss's timings and hit push: 0.5 s wait, 0.5 s flight, and a force of 1 upward.
            Set(boss, "waitTime", 0.5f);
            Set(boss, "flyTime", 0.5f);
            Set(boss, "hitForce", new Vector3(0f, 1f, 0f));

            var path1 = MakePath(go.transform, "BossPath1", -1f);
            var path2 = MakePath(go.transform, "BossPath2", 1f);
            // Path 1, on side -1, is entry 0, and path 2, on side +1, is entry 1.
            Set(boss, "bezierPaths", new[] { path1.path, path2.path });

            // Path 1's first point: speed 1.5, run animation, a direct left spin and the camera
            // moving to the boss over 0.5 s.
            Excute<Excute_Speed>(path1.points[0], "speed", 1.5f);
            Excute<Excute_Animation>(path1.points[0], "animType", EnemyAnimType.Run);
            Excute<Excute_Rotation>(path1.points[0], "direction", RotateDirection.Left, "direct", true);
            Excute<Excute_CameraMove>(path1.points[0], "target", go.transform, "lerpTime", 0.5f);
            // Path 1's middle point hands over the enemy's own attack settings.
            Excute<Excute_EnemyAttackInfo>(path1.points[1], "attackInfo", go.GetComponent<EnemyAttackInfo>());
            Excute<Excute_Speed>(path1.points[2], "speed", 1f);
            Excute<Excute_Animation>(path1.points[2], "animType", EnemyAnimType.Stand);
            // Path 2's first point: speed 2 and a direct right spin; the middle point jumps and
            // the last slows to 0.5.
            Excute<Excute_Speed>(path2.points[0], "speed", 2f);
            Excute<Excute_Rotation>(path2.points[0], "direction", RotateDirection.Right, "direct", true);
            Excute<Excute_Animation>(path2.points[1], "animType", EnemyAnimType.Jump);
            Excute<Excute_Speed>(path2.points[2], "speed", 0.5f);
        }

        /// <summary>
        /// Three points per path. On side -1 they sit at (3,0), (0,-2) and (-3,0); on side +1 at
        /// (-3,0), (0,2) and (3,0), all relative to the boss.
        /// </summary>
        static (BezierPath path, GameObject[] points) MakePath(Transform boss, string name, float side)
        {
            var path = Obj(name, boss, typeof(BezierPath));
            var points = new GameObject[3];
            for (int i = 0; i < points.Length; i++)
            {
                var point = Obj(name + "_Point" + i, path.transform, typeof(BezierPoint));
                point.transform.localPosition = new Vector3(side * (i - 1) * 3f, 2f * side * (i % 2), 0f);
                var first = Obj("First", point.transform);
                // Each point's two handles sit at (-1,1) and (1,1) from the point.
                first.transform.localPosition = new Vector3(-1f, 1f, 0f);
                var second = Obj("Second", point.transform);
                second.transform.localPosition = new Vector3(1f, 1f, 0f);
                Set(point.GetComponent<BezierPoint>(), "first", first.transform);
                Set(point.GetComponent<BezierPoint>(), "second", second.transform);
                // Starts with an empty array rather than null, because Excute reads this array
                // back to build its list.
                Set(point.GetComponent<BezierPoint>(), "excutes", new BezierPointExcute[0]);
                points[i] = point;
            }
            // The path's points in index order 0, 1, 2.
            Set(path.GetComponent<BezierPath>(), "bezierPoints", System.Array.ConvertAll(points, p => p.GetComponent<BezierPoint>()));
            return (path.GetComponent<BezierPath>(), points);
        }

        /// <summary>Adds a point action with its fields (name, value pairs) and appends it to the point's list.</summary>
        static void Excute<T>(GameObject point, params object[] fields) where T : BezierPointExcute
        {
            var excute = point.AddComponent<T>();
            // fields alternates name and value, so it must have an even count; an odd count runs
            // off the end.
            for (int i = 0; i < fields.Length; i += 2)
                Set(excute, (string)fields[i], fields[i + 1]);
            var p = point.GetComponent<BezierPoint>();
            // Appends in call order, e.g. path 1's point 0 ends with Speed, Animation, Rotation,
            // CameraMove.
            var list = new System.Collections.Generic.List<BezierPointExcute>((BezierPointExcute[])Get(p, "excutes")) { excute };
            Set(p, "excutes", list.ToArray());
        }
    }
}
