// The start, services part: the managers' object (saved data, sound and music, pooled effects, time, art by number)
// and the main camera, with placeholder prefabs, sprites and sound clips where the game has art.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public static partial class Scene
    {
        /// <summary>The object holding the managers, and the main camera (with CameraController).</summary>
        public static GameObject Managers, MainCamera;
        /// <summary>Placeholder art by number (stuff 0 is none), made in ServicesPrefabs and put into CharacterResourceInfo
        /// in ServicesObjects: another part's Prefabs step may flesh these out or replace entries.</summary>
        public static GameObject[] CharacterPrefabs, WebPrefabs, StuffPrefabs, EffectPrefabs;
        /// <summary>
        /// The immortal variant, kept apart from the numbered list.
        /// </summary>
        public static GameObject ImmortalCharacterPrefab;

        public const int CharacterCount = 10, WebCount = 10, StuffCount = 10;
        /// <summary>Length in seconds of every placeholder sound effect; music clips last 60 s (damage music 2 s).</summary>
        public const float SoundLength = 0.5f;

        /// <summary>
        /// An empty sprite that carries only a name, used wherever a UI image is expected.
        /// </summary>
        static Sprite Blank(string name) => new Sprite { name = name };

        static partial void ServicesPrefabs()
        {
            CharacterPrefabs = new GameObject[CharacterCount];
            for (int i = 0; i < CharacterCount; i++)
                UnityHost.RegisterResource("Characters/Player/Player_" + i, CharacterPrefabs[i] = Obj("Player_" + i, null, typeof(Character)));
            // Made here but not registered; the actors part registers it.
            ImmortalCharacterPrefab = Obj("Player_2000", null, typeof(Character));
            WebPrefabs = new GameObject[WebCount];
            for (int i = 0; i < WebCount; i++)
                UnityHost.RegisterResource("Characters/Player/PlayerWeb_" + i.ToString("D2"), WebPrefabs[i] = Obj("PlayerWeb_" + i.ToString("D2"), null, typeof(PlayerWeb)));
            StuffPrefabs = new GameObject[StuffCount];
            // The loop starts at 1, so StuffPrefabs[0] stays null.
            for (int i = 1; i < StuffCount; i++)
                StuffPrefabs[i] = Obj("Stuff_" + i);

            // One pooled effect per EffectType except None, in the enum's order, each removing
            // itself after 1 s.
            var types = (EffectManager.EffectType[])Enum.GetValues(typeof(EffectManager.EffectType));
            var effects = new List<GameObject>();
            foreach (var type in types)
            {
                if (type == EffectManager.EffectType.None) continue;
                var go = Obj("Effect_" + type, null, typeof(Effect));
                var effect = go.GetComponent<Effect>();
                Set(effect, "effectType", type);
                Set(effect, "selfDestroyTime", 1f);
                effects.Add(go);
            }
            EffectPrefabs = effects.ToArray();
        }

        static partial void ServicesObjects()
        {
            // A single object holds the managers for saved data, sound, effects, time and art.
            Managers = Obj("Managers", null, typeof(UserDataManager), typeof(SoundManager), typeof(EffectManager),
                typeof(TimeManager), typeof(CharacterResourceInfo));

            var sound = Managers.GetComponent<SoundManager>();
            Set(sound, "buttonSound", new AudioClip("button", SoundLength));
            var sounds = new List<SoundData>();
            // DieEnemy is listed twice; the index in each clip name, e.g. "DieEnemy_0" and
            // "DieEnemy_1", keeps the names apart. Only WebThrow loops.
            foreach (var type in new[] { SoundType.DieEnemy, SoundType.DieEnemy, SoundType.WebThrow, SoundType.Move, SoundType.DiePlayer,
                SoundType.HitBox, SoundType.DieBoss, SoundType.QuestReward, SoundType.GetStuff })
                sounds.Add(new SoundData { soundType = type, audioClip = new AudioClip(type + "_" + sounds.Count, SoundLength), volume = 1f, loop = type == SoundType.WebThrow });
            Set(sound, "soundDatas", sounds);
            var music = new List<BGMData>();
            // STAGE appears twice; the DAMAGE clip lasts 2 s and the others 60 s.
            foreach (var type in new[] { BGM_SOUND_TYPE.LOBBY, BGM_SOUND_TYPE.STAGE, BGM_SOUND_TYPE.STAGE, BGM_SOUND_TYPE.GIMMICK, BGM_SOUND_TYPE.DAMAGE })
                music.Add(new BGMData { bgmType = type, audioClip = new AudioClip("bgm_" + type + "_" + music.Count, type == BGM_SOUND_TYPE.DAMAGE ? 2f : 60f) });
            Set(sound, "bgmDatas", music);

            Set(Managers.GetComponent<EffectManager>(), "EffectList", EffectPrefabs);

            var art = Managers.GetComponent<CharacterResourceInfo>();
            var characters = new CharacterResInfo[CharacterCount];
            for (int i = 0; i < CharacterCount; i++)
                characters[i] = new CharacterResInfo { prefab = CharacterPrefabs[i], uiImage = Blank("character_" + i) };
            Set(art, "characterList", characters);
            Set(art, "immortalCharacterInfo", new CharacterResInfo { prefab = ImmortalCharacterPrefab, uiImage = Blank("character_2000") });
            Set(art, "webList", WebPrefabs);
            var stuff = new StageStuffInfo[StuffCount];
            // Slot 0 is an empty entry with no prefab, matching stuff 0 being none.
            stuff[0] = new StageStuffInfo();
            for (int i = 1; i < StuffCount; i++)
                stuff[i] = new StageStuffInfo { prefab = StuffPrefabs[i], uiImage = Blank("stuff_" + i) };
            Set(art, "stageStuffList", stuff);

            var target = Obj("CameraTarget");
            // The camera starts at (0, 2, -14) and follows a separate empty target object.
            MainCamera = Obj("MainCamera", null, typeof(Camera), typeof(CameraController));
            MainCamera.tag = "MainCamera";
            MainCamera.transform.position = new Vector3(0f, 2f, -14f);
            var cam = MainCamera.GetComponent<CameraController>();
            Set(cam, "target", target.transform);
            // Camera follow and zoom settings: range from -10 to 10, a 0.1 s lerp, three offsets
            // for normal, zoomed-in and zoomed-out, and a 0.3 shake lasting 0.3 s.
            Set(cam, "range", new Vector2(-10f, 10f));
            Set(cam, "lerpTime", 0.1f);
            Set(cam, "distance", new Vector3(0f, -2f, 10f));
            Set(cam, "distanceZoom", new Vector3(0f, -1f, 6f));
            Set(cam, "distanceZoomOut", new Vector3(0f, -3f, 14f));
            Set(cam, "zoomeinTime", 0.5f);
            Set(cam, "zoomeTime", 0.5f);
            Set(cam, "zoomeoutTime", 0.5f);
            Set(cam, "startZoomoutTime", 0.2f);
            Set(cam, "shakeAmount", 0.3f);
            Set(cam, "shakeDuration", 0.3f);
        }
    }
}
