// The start, stage part: two acts of small placeholder stages (start point, enemies, princess, stage item, colour
// parts) plus one ads stage, the gimmicks (switch with targets, bomb, breakables, cuttable, push and slide pieces)
// on stage 2, and the StageManager with its acts. Object names are unique within a stage, so `trigger <a> <b>` can
// address them: e.g. `trigger Player StageSwitch`, `trigger Player StageBomb`, `trigger BombBlast Enemy1`, `trigger StageBlade StageCut1`.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public static partial class Scene
    {
        /// <summary>The object holding StageManager (and GameConfig).</summary>
        public static GameObject StageManagerObject;
        // Stage prefabs: acts 1 and 2 (stage 2 has a second variant, for level 1 and up; stage 5 the boss), the ads stage.
        static List<GameObject> stageAct1, stageAct2;
        static GameObject stageVariant, stageAds;

        static partial void StagePrefabs()
        {
            stageAct1 = new List<GameObject> { MakeStage("Stage_1_1", 2, false), MakeStage("Stage_1_2", 2, true), MakeStage("Stage_1_3", 1, false) };
            stageAct2 = new List<GameObject> { MakeStage("Stage_2_1", 1, false), MakeStage("Stage_2_2", 2, false) };
            // The last stage of act 2 is the boss fight ("EnemyBoss": Stage registers the children named "Enemy…").
            var boss = Object.Instantiate(BossPrefab, stageAct2[1].transform.Find("Enemys").GetChild(0));
            boss.name = "EnemyBoss";
            boss.transform.position = new Vector3(0f, 4f, 0f);
            stageVariant = MakeStage("Stage_1_2_Lv1", 3, false);
            stageAds = MakeStage("Stage_Ads_1", 1, false);
        }

        static partial void StageObjects()
        {
            StageManagerObject = Obj("StageManager", null, typeof(StageManager), typeof(GameConfig));
            var manager = StageManagerObject.GetComponent<StageManager>();
            var act1 = new ActList();
            foreach (var stage in stageAct1)
                act1.list.Add(new StageList { items = new List<GameObject> { stage } });
            act1.list[1].items.Add(stageVariant);
            var act2 = new ActList();
            foreach (var stage in stageAct2)
                act2.list.Add(new StageList { items = new List<GameObject> { stage } });
            Set(manager, "actList", new[] { act1, act2 });
            Set(manager, "stageListForADS", new List<GameObject> { stageAds });
            Set(manager, "color01", new[] { new Material { name = "color01_a" }, new Material { name = "color01_b" } });
            Set(manager, "color02", new[] { new Material { name = "color02_a" }, new Material { name = "color02_b" } });
            Set(manager, "adsStageCount", 5);
            Set(StageManagerObject.GetComponent<GameConfig>(), "StageClearGold", 100);
        }

        /// <summary>A stage: start point, camera limits, enemies "Enemy1".. under Enemys/Platoon, the princess (tagged
        /// "Player", as Stage finds her), a stage item, the two colour parts and, if asked, the gimmicks.</summary>
        static GameObject MakeStage(string name, int enemies, bool gimmicks)
        {
            var root = Obj(name, null, typeof(Stage));
            var stage = root.GetComponent<Stage>();
            var start = Obj("StartPos", root.transform);
            start.transform.position = new Vector3(-4f, 0f, 0f);
            var left = Obj("CameraLeftBottom", root.transform);
            left.transform.position = new Vector3(-8f, 0f, 0f);
            var right = Obj("CameraRightTop", root.transform);
            right.transform.position = new Vector3(8f, 6f, 0f);

            var platoon = Obj("Platoon", Obj("Enemys", root.transform).transform);
            for (int i = 1; i <= enemies; i++)
            {
                var enemy = EnemyPrefab != null ? Object.Instantiate(EnemyPrefab) : Obj("Enemy", null, typeof(Enemy), typeof(BoxCollider));
                enemy.name = "Enemy" + i;
                enemy.transform.SetParent(platoon.transform, false);
                enemy.transform.position = new Vector3(2f * i, 0f, 0f);
            }

            var princess = Obj("Princess", root.transform, typeof(Princess), typeof(Animator), typeof(BoxCollider));
            princess.tag = "Player";
            princess.transform.position = new Vector3(6f, 0f, 0f);
            var graphics = Obj("PrincessGraphics", princess.transform);
            Obj("PrincessHand", graphics.transform);
            var heart = Obj("EffectHeart", princess.transform);
            heart.SetActive(false);
            var p = princess.GetComponent<Princess>();
            Set(p, "graphics", graphics);
            Set(p, "animator", princess.GetComponent<Animator>());
            Set(p, "effectHeart", heart);
            var face = Obj("PrincessFace", graphics.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
            face.sharedMaterial = new Material { name = "princess_face" };
            Set(p, "faceMat", face.sharedMaterial);
            foreach (var type in new[] { "idle", "die", "win" })
                Set(p, type, new[] { new Sprite { name = "princess_" + type, texture = new Texture2D(1, 1) { name = "princess_" + type } } });

            var item = Obj("StageItem", root.transform, typeof(StageItem), typeof(BoxCollider));
            item.GetComponent<StageItem>().itemName = "stuff";
            item.transform.position = new Vector3(0f, 3f, 0f);

            var color1 = Obj("ColorType01", root.transform, typeof(MeshRenderer));
            var color2 = Obj("ColorType02", root.transform, typeof(MeshRenderer));

            Set(stage, "startPos", start);
            Set(stage, "enemys", platoon.transform.parent.gameObject);
            Set(stage, "cameraLeftBottom", left);
            Set(stage, "cameraRightTop", right);
            Set(stage, "princess", p);
            Set(stage, "itemStuff", StuffPrefabs != null ? StuffPrefabs[1] : null);
            Set(stage, "ColorType01", color1);
            Set(stage, "ColorType02", color2);
            if (gimmicks)
                MakeGimmicks(root.transform);
            return root;
        }

        static Animation StageClips(GameObject go, params string[] names)
        {
            var animation = go.AddComponent<Animation>();
            foreach (var n in names)
                animation.AddClip(new AnimationClip { name = n, length = 0.5f }, n);
            return animation;
        }

        static GameObject StagePiece(string name, Transform parent, float x)
        {
            var piece = Obj(name, parent, typeof(Rigidbody), typeof(BoxCollider));
            piece.transform.localPosition = new Vector3(x, 0f, 0f);
            piece.GetComponent<Rigidbody>().isKinematic = true;
            return piece;
        }

        static void MakeGimmicks(Transform root)
        {
            // Switch: "StageSwitch" presses the targets Door (at once), DoorLate (0.5 s + its clip), Arrow (5 s), Block (hides BlockModel).
            var sw = Obj("StageSwitch", root, typeof(StageSwitch), typeof(StageSwichCollider), typeof(BoxCollider));
            sw.transform.position = new Vector3(-2f, 0f, 0f);
            StageClips(sw, "Switch_Button", "Switch_Return");
            var targets = new List<StageSwitchTarget>();
            foreach (var (n, type, delay) in new[] { ("SwitchDoor", typeof(StageSwitchTarget), 0f), ("SwitchDoorLate", typeof(StageSwitchTarget), 0.5f),
                ("SwitchArrow", typeof(StageSwitchTargetArrow), 1f), ("SwitchBlock", typeof(StageSwitchTargetDeActive), 0f) })
            {
                var t = Obj(n, root, type);
                StageClips(t, "Switch_Button", "Switch_Button2");
                Set(t.GetComponent(type), "delayAddtime", delay);
                targets.Add((StageSwitchTarget)t.GetComponent(type));
                if (type == typeof(StageSwitchTargetDeActive))
                    Set(t.GetComponent(type), "target", Obj("SwitchBlockModel", t.transform));
            }
            Set(sw.GetComponent<StageSwitch>(), "SwitchTargetList", targets);
            Set(sw.GetComponent<StageSwichCollider>(), "sw", sw.GetComponent<StageSwitch>());

            // Bomb: "StageBomb" hides BombModel, shows BombEffect and turns on the blast "BombBlast" (kills and pushes).
            var bomb = Obj("StageBomb", root, typeof(StageBomb), typeof(BoxCollider));
            bomb.transform.position = new Vector3(3f, 0f, 0f);
            var bombModel = Obj("BombModel", bomb.transform);
            var bombEffect = Obj("BombEffect", bomb.transform);
            bombEffect.SetActive(false);
            var blast = Obj("BombBlast", bomb.transform, typeof(BombCollider), typeof(BoxCollider));
            blast.AddComponent<Animation>().clip = new AnimationClip { name = "StageBomb", length = 0.5f };
            blast.SetActive(false);
            var b = bomb.GetComponent<StageBomb>();
            Set(b, "bomb", bombModel);
            Set(b, "hitCollider", blast);
            Set(b, "effect", bombEffect);
            Set(b, "power", 10f);
            Set(b, "powerY", 5f);

            // Breakables: "Wall" and "Unbreakable" (the player breaks them), "StageObstacle" (a "Missile" breaks it: its hidden broken model shows and the pieces in it fly).
            foreach (var (n, type) in new[] { ("StageWall", typeof(StageObject_Wall)), ("StageUnbreakable", typeof(StageObject_PlayerUnbreakable)) })
            {
                var wall = Obj(n, root, type, typeof(BoxCollider));
                wall.transform.position = new Vector3(0f, 0f, 0f);
                Set(wall.GetComponent(type), "normal", Obj(n + "Normal", wall.transform));
                Set(wall.GetComponent(type), "force", 5f);
                Set(wall.GetComponent(type), "forceAdd", 1f);
                StagePiece(n + "PieceL", wall.transform, -0.5f);
                StagePiece(n + "PieceR", wall.transform, 0.5f);
            }
            var obstacle = Obj("StageObstacle", root, typeof(Obstacle), typeof(BoxCollider));
            Set(obstacle.GetComponent<Obstacle>(), "normal", Obj("StageObstacleNormal", obstacle.transform));
            var broken = Obj("StageObstacleBroken", obstacle.transform);
            Set(obstacle.GetComponent<Obstacle>(), "broken", broken);
            Set(obstacle.GetComponent<Obstacle>(), "force", 2f);
            StagePiece("StageObstaclePiece", broken.transform, 0f);
            broken.SetActive(false);

            // Cut: "StageBlade" (tag Item01_Hit) cuts "StageCut1"/"StageCut2" of "StageCut".
            var cut = Obj("StageCut", root, typeof(StageCutObject), typeof(Rigidbody));
            foreach (var n in new[] { "StageCut1", "StageCut2" })
            {
                var piece = Obj(n, cut.transform, typeof(StageCuttable), typeof(MeshRenderer), typeof(HingeJoint), typeof(Rigidbody), typeof(BoxCollider));
                piece.GetComponent<MeshRenderer>().material = new Material { name = "rope" };
                Set(piece.GetComponent<StageCuttable>(), "joint", piece.GetComponent<HingeJoint>());
                Set(piece.GetComponent<StageCuttable>(), "renderer", piece.GetComponent<MeshRenderer>());
            }
            Obj("StageBlade", root, typeof(BoxCollider)).tag = "Item01_Hit";

            // Push: "StageAttackCheck" pushes the body under its outline once per hitting collider ("StageBlade", "StageLoad02Hit").
            var check = Obj("StageAttackCheck", root, typeof(StageAttackCheck), typeof(BoxCollider));
            var outline = Obj("AttackCheckOutline", check.transform, typeof(MeshRenderer));
            StagePiece("AttackCheckBody", outline.transform, 0f);
            Set(check.GetComponent<StageAttackCheck>(), "outLines", new[] { outline.GetComponent<MeshRenderer>() });
            Set(check.GetComponent<StageAttackCheck>(), "force", new Vector3(4f, 0f, 0f));
            Set(check.GetComponent<StageAttackCheck>(), "forceAdd", new Vector3(0f, 1f, 0f));
            var road = Obj("StageLoad02", root, typeof(Load02));
            Obj("StageLoad02Hit", road.transform, typeof(BoxCollider)).tag = "Item02_Hited";

            // Slide: "StageCatch", tagged "Target", slides along z when the stage starts.
            var slide = Obj("StageCatch", root, typeof(StageCatch), typeof(Rigidbody));
            slide.tag = "Target";
            Set(slide.GetComponent<StageCatch>(), "force", 3f);
        }
    }
}
