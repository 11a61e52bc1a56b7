/*
 * Applies the settings' background color, border visibility and font scale to the prompt's listed
 * images and texts. Awake finds the EventSystem on this object, or else one whose object has this
 * object's name, and OnDisable destroys that object. ScaleFonts works relative to the last scale
 * it applied, so calling it with the same scale more than once does not compound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace LionStudios.GDPR
{
    public class GDPRView : MonoBehaviour
    {
        [SerializeField] private List<Image> backgroundImageList;
        [SerializeField] private List<Image> secondaryImageList;
        [SerializeField] private List<Image> borderImageList;

        [SerializeField] private List<Text> titleTextList;
        [SerializeField] private List<Text> textList;

        private Text[] fullTextList;
        private float lastScale = -1f;

        private EventSystem _tmpEventSystem;

        private void Awake()
        {
            _tmpEventSystem = gameObject.GetComponent<EventSystem>();

            //Remove duplicate event system when getting disabled
            if (_tmpEventSystem == null)
            {
                for (var i = 0; i < EventSystem.allEventSystems.Length; i++)
                {
                    // When several match, the last one in the list wins.
                    if (EventSystem.allEventSystems[i].name.Equals(gameObject.name))
                    {
                        _tmpEventSystem = EventSystem.allEventSystems[i];
                    }
                }
            }
        }

        private void Start()
        {
            UpdateFormatting();
        }

        private void OnDisable()
        {
            if (_tmpEventSystem != null)
            {
                // Destroys the whole GameObject holding the event system, which is this object
                // itself when the EventSystem was found on it.
                Destroy(_tmpEventSystem.gameObject);
            }
        }

        public void UpdateFormatting()
        {
            var gdprSettings = GDPRSettings.Get();

            foreach (var image in backgroundImageList)
            {
                image.color = gdprSettings.backgroundColor;
            }

            foreach (var image in borderImageList)
            {
                image.enabled = gdprSettings.showBorders;
            }
        }

        public void ScaleFonts(float newScale)
        {
            // The first call always proceeds, since lastScale starts at -1.
            if (newScale == lastScale)
            {
                return;
            }
            if (fullTextList == null)
            {
                var texts = new List<Text>(titleTextList);
                texts.AddRange(textList);
                fullTextList = texts.ToArray();
            }
            // The sizes set in the prefab are scale 1.
            float oldScale = lastScale > 0f ? lastScale : 1f;
            foreach (var text in fullTextList)
            {
                // For example, with a prefab size of 20 and lastScale of -1, a scale of 1.5 gives
                // 30; a later call with 1 gives 30 * 1 / 1.5 = 20.
                text.fontSize = Mathf.RoundToInt(text.fontSize * newScale / oldScale);
            }
            lastScale = newScale;
        }
    }
}
