/*
 * Builds a tappable privacy link at runtime under a given UI parent. Each link is a framed button
 * holding a localized label and a right arrow, and a bullet is added first when the popup listener
 * has popup text. The label follows EN.LanguageChanged. If the current language has a pending
 * completion callback, the label is filled when it completes; otherwise it is filled at once. A
 * delayed pass shrinks the font when the text is too wide. Static fields carry the previous parent
 * and the accumulated string between calls, so successive links are joined into one
 * bullet-separated text on _Current.text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace LionStudios.GDPR
{
	public partial class PrivacyLink : Button
	{
		public static void Create(Transform parent, string url)
		{
			// Without a font nothing is built and the call only logs an error.
			if (!PrivacyLink._Font)
			{
				Debug.LogError("[Orbit][GDPR] Privacy Link can't be created! Missing font.");
			}
			else
			{
				if (PrivacyLinksView._Empty == null)
				{
					PrivacyLinksView._Empty = new GameObject("_Empty").AddComponent<RectTransform>();
				}
				// The first link under a new parent gets a Separator tag, so it starts a new
				// string. A second link under the same parent takes _StringTags and joins it.
				StringTags stringTags = (PrivacyLink._PreviousParent != parent) ? StringTags.Separator : PrivacyLink._StringTags;
				// The bullet is ignored by layout groups and moved to the first sibling slot, so
				// it sits ahead of links that are already under the parent.
				if (PrivacyLinkListener._I && PrivacyLinkListener._I.popupText != null)
				{
					GameObject bullet = new GameObject("Link");
					bullet.transform.SetParent(parent, false);
					bullet.layer = parent.gameObject.layer;
					bullet.AddComponent<RectTransform>();
					bullet.AddComponent<LayoutElement>().ignoreLayout = true;
					bullet.AddComponent<PrivacyLink>();
					Text bulletText = bullet.AddComponent<Text>();
					bulletText.text = "•";
					bulletText.fontSize = 80;
					bulletText.raycastTarget = false;
					bullet.transform.SetAsFirstSibling();
				}
				GameObject privacy = new GameObject("Privacy");
				privacy.transform.SetParent(parent, false);
				privacy.layer = parent.gameObject.layer;
				RectTransform privacyRect = privacy.AddComponent<RectTransform>();
				privacyRect.localScale = Vector3.one;
				privacyRect.anchorMin = new Vector2(0f, 0.5f);
				privacyRect.anchorMax = new Vector2(1f, 0.5f);
				// Anchors stretch horizontally, so the button is 20 units narrower than the parent
				// and 30 units tall.
				privacyRect.sizeDelta = new Vector2(-20f, 30f);
				LayoutElement layoutElement = privacy.AddComponent<LayoutElement>();
				layoutElement.preferredWidth = 0f;
				layoutElement.preferredHeight = 0f;
				privacy.AddComponent<ButtonFrame>().Set(1f, 0.975f, 0.95f, KEY._GDPR_Frame_Normal, KEY._GDPR_Frame_Pressed, KEY._GDPR_Frame_Selected, KEY._GDPR_Frame_Disabled);
				// The click handler finds its label by walking the first child twice. This relies
				// on Content being created as the first child and Text as the first child of
				// Content.
				privacy.AddComponent<PrivacyLink>().onClick.AddListener(delegate()
				{
					PrivacyLink._Current.Clean();
					PrivacyLink._Current.text = privacyRect.GetChild(0).GetChild(0).GetComponent<Text>();
					EN._SetPrivacyLink(url);
				});
				GameObject content = new GameObject("Content");
				content.transform.SetParent(privacyRect, false);
				content.layer = parent.gameObject.layer;
				content.AddComponent<RectTransform>();
				GameObject label = new GameObject("Text");
				label.transform.SetParent(content.transform, false);
				label.layer = parent.gameObject.layer;
				RectTransform labelRect = label.AddComponent<RectTransform>();
				labelRect.localScale = Vector3.one;
				labelRect.anchorMin = new Vector2(0f, 0f);
				labelRect.anchorMax = new Vector2(1f, 0.85f);
				labelRect.offsetMin = Vector2.zero;
				labelRect.offsetMax = Vector2.zero;
				Text labelText = label.AddComponent<Text>();
				labelText.font = PrivacyLink._Font;
				labelText.fontSize = 20;
				labelText.alignment = TextAnchor.MiddleLeft;
				labelText.horizontalOverflow = HorizontalWrapMode.Overflow;
				labelText.resizeTextForBestFit = true;
				labelText.resizeTextMinSize = 5;
				labelText.supportRichText = false;
				EventHandler<string> eventHandler = null;
				// The handler removes itself once the label is destroyed. While the button is
				// inactive or the label is disabled, it skips updates and the old text stays.
				eventHandler = delegate(object s, string newText)
				{
					if (!labelText)
					{
						EN.LanguageChanged -= eventHandler;
					}
					else
					{
						if (privacy.activeInHierarchy && labelText.enabled)
						{
							labelText.text = newText;
						}
					}
				};
				EN.LanguageChanged += eventHandler;
				// If the current language exposes a completion callback, the label fill is
				// appended to OnCompleted. If there is no callback or no completion delegate, the
				// label is filled immediately below.
				Utility.SafeCaller callback = EN.CurrentLanguage.GetCallback();
				Action combined;
				if (callback == null)
				{
					combined = null;
				}
				else
				{
					Action onCompleted = callback.OnCompleted;
					if (onCompleted == null)
					{
						combined = null;
					}
					else
					{
						Delegate fillLabel = Utility.CreateCallback(delegate
						{
							labelText.text = EN.Lang[(EN._Type)EN.LanguageId][KEY._GDPR_Privacy_Link];
						});
						combined = (Action)Delegate.Combine(onCompleted, fillLabel);
						callback.OnCompleted = combined;
					}
				}
				if (callback == null || combined == null)
				{
					labelText.text = EN.Lang[(EN._Type)EN.LanguageId][KEY._GDPR_Privacy_Link];
				}
				GameObject arrow = new GameObject("Arrow");
				arrow.transform.SetParent(label.transform, false);
				arrow.layer = parent.gameObject.layer;
				RectTransform arrowRect = arrow.AddComponent<RectTransform>();
				arrowRect.localScale = Vector3.one;
				arrowRect.anchorMin = new Vector2(0f, 0f);
				arrowRect.anchorMax = new Vector2(1f, 0.85f);
				arrowRect.offsetMin = Vector2.zero;
				arrowRect.offsetMax = Vector2.zero;
				Text arrowText = arrow.AddComponent<Text>();
				arrowText.font = PrivacyLink._Font;
				arrowText.fontSize = 20;
				arrowText.alignment = TextAnchor.MiddleRight;
				arrowText.text = " ❯";
				arrowText.horizontalOverflow = HorizontalWrapMode.Overflow;
				arrowText.resizeTextForBestFit = false;
				arrowText.supportRichText = false;
				// Reserves 10 units of padding and 25 for the arrow. For example, with a 300-unit
				// button and a 280-unit preferred width, 315 is more than 300, so Utility.Remap
				// picks a size between the current size and 10 below it. Otherwise the size is
				// capped at 20.
				Utility.DelayedCall(1, delegate
				{
					if (!labelText.IsDestroyed() && labelText.enabled)
					{
						if (labelText.preferredWidth + 10f + 25f > privacyRect.rect.width)
						{
							labelText.fontSize = (int)Utility.Remap(labelText.preferredWidth + 10f + 25f, privacyRect.rect.width, labelText.fontSize, labelText.fontSize - 10);
						}
						else
						{
							if (labelText.fontSize > 20)
							{
								labelText.fontSize = Mathf.Min(labelText.fontSize, 20);
							}
						}
						label.GetComponent<RectTransform>().sizeDelta = new Vector2(-25f, 0f);
					}
				});
				// With a Separator tag, the shared string restarts as "• " plus this label.
				// Otherwise "• " is appended to a non-empty current text before the label. So "•
				// A" followed by B gives "• A• B".
				if (stringTags == StringTags.Separator)
				{
					PrivacyLink._Str = "• ";
					PrivacyLink._Str += labelText.text;
				}
				else
				{
					if (PrivacyLink._Current.text.text != "")
					{
						PrivacyLink._Current.text.text += "• ";
					}
					PrivacyLink._Str = PrivacyLink._Current.text.text + labelText.text;
				}
				PrivacyLink._PreviousParent = parent;
				PrivacyLink._Current.text.text = PrivacyLink._Str;
				// Forces an immediate rebuild of the layout two levels above the view's _Parent,
				// so new links are positioned without waiting for the next layout pass.
				LayoutRebuilder.ForceRebuildLayoutImmediate(PrivacyLinksView._I._Parent.parent.GetComponent<RectTransform>());
			}
		}

		private static Font _Font;
	}
}
