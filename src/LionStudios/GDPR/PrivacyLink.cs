using System;
using UnityEngine;
using UnityEngine.UI;

namespace LionStudios.GDPR
{
	public partial class PrivacyLink : Button
	{
		public static void Create(Transform parent, string url)
		{
			// Without a font no label can be rendered, so nothing is created and only an error is
			// logged.
			bool flag = !PrivacyLink._Font;
			if (flag)
			{
				Debug.LogError("[Orbit][GDPR] Privacy Link can't be created! Missing font.");
			}
			else
			{
				// The shared _Empty placeholder is created once, on first use, and reused after
				// that.
				bool flag2 = PrivacyLinksView._Empty == null;
				if (flag2)
				{
					PrivacyLinksView._Empty = new GameObject("_Empty").AddComponent<RectTransform>();
				}
				// The first link under a new parent gets a Separator tag, so it starts a new
				// string. A second link under the same parent takes _StringTags and joins it.
				StringTags stringTags = (PrivacyLink._PreviousParent != parent) ? StringTags.Separator : PrivacyLink._StringTags;
				// The bullet object only appears when the listener has popup text. It sits first
				// and outside the layout.
				bool flag3 = PrivacyLinkListener._I && PrivacyLinkListener._I.popupText != null;
				if (flag3)
				{
					GameObject gameObject = new GameObject("Link");
					gameObject.transform.SetParent(parent, false);
					gameObject.layer = parent.gameObject.layer;
					gameObject.AddComponent<RectTransform>();
					gameObject.AddComponent<LayoutElement>().ignoreLayout = true;
					gameObject.AddComponent<PrivacyLink>();
					Text text = gameObject.AddComponent<Text>();
					text.text = "•";
					text.fontSize = 80;
					text.raycastTarget = false;
					gameObject.transform.SetAsFirstSibling();
				}
				GameObject gameObject2 = new GameObject("Privacy");
				gameObject2.transform.SetParent(parent, false);
				gameObject2.layer = parent.gameObject.layer;
				RectTransform rectTransform = gameObject2.AddComponent<RectTransform>();
				rectTransform.localScale = Vector3.one;
				rectTransform.anchorMin = new Vector2(0f, 0.5f);
				rectTransform.anchorMax = new Vector2(1f, 0.5f);
				rectTransform.sizeDelta = new Vector2(-20f, 30f);
				LayoutElement layoutElement = gameObject2.AddComponent<LayoutElement>();
				layoutElement.preferredWidth = 0f;
				layoutElement.preferredHeight = 0f;
				gameObject2.AddComponent<ButtonFrame>().Set(1f, 0.975f, 0.95f, KEY._GDPR_Frame_Normal, KEY._GDPR_Frame_Pressed, KEY._GDPR_Frame_Selected, KEY._GDPR_Frame_Disabled);
				// The click handler finds the label at child 0 of child 0. Content must stay the
				// first child of Privacy, and Text the first child of Content.
				gameObject2.AddComponent<PrivacyLink>().onClick.AddListener(delegate()
				{
					PrivacyLink._Current.Clean();
					PrivacyLink._Current.text = rectTransform.GetChild(0).GetChild(0).GetComponent<Text>();
					EN._SetPrivacyLink(url);
				});
				GameObject gameObject3 = new GameObject("Content");
				gameObject3.transform.SetParent(rectTransform, false);
				gameObject3.layer = parent.gameObject.layer;
				gameObject3.AddComponent<RectTransform>();
				GameObject gameObject4 = new GameObject("Text");
				gameObject4.transform.SetParent(gameObject3.transform, false);
				gameObject4.layer = parent.gameObject.layer;
				RectTransform rectTransform2 = gameObject4.AddComponent<RectTransform>();
				rectTransform2.localScale = Vector3.one;
				rectTransform2.anchorMin = new Vector2(0f, 0f);
				rectTransform2.anchorMax = new Vector2(1f, 0.85f);
				rectTransform2.offsetMin = Vector2.zero;
				rectTransform2.offsetMax = Vector2.zero;
				Text text2 = gameObject4.AddComponent<Text>();
				text2.font = PrivacyLink._Font;
				text2.fontSize = 20;
				text2.alignment = TextAnchor.MiddleLeft;
				text2.horizontalOverflow = HorizontalWrapMode.Overflow;
				text2.resizeTextForBestFit = true;
				text2.resizeTextMinSize = 5;
				text2.supportRichText = false;
				// Assigned null first so the delegate can refer to itself. It unsubscribes once
				// its label has been destroyed.
				EventHandler<string> eventHandler = null;
				eventHandler = delegate(object s, string newText)
				{
					bool flag4 = !text2;
					if (flag4)
					{
						EN.LanguageChanged = (EventHandler<string>)Delegate.Remove(EN.LanguageChanged, eventHandler);
					}
					else
					{
						// Inactive or disabled labels keep their old text when the language
						// changes.
						bool flag5 = gameObject2.activeInHierarchy && text2.enabled;
						if (flag5)
						{
							text2.text = newText;
						}
					}
				};
				EN.LanguageChanged = (EventHandler<string>)Delegate.Combine(EN.LanguageChanged, eventHandler);
				Utility.SafeCaller callback = EN.CurrentLanguage.GetCallback();
				Action callback2;
				if (callback == null)
				{
					callback2 = null;
				}
				else
				{
					Action onCompleted = callback.OnCompleted;
					if (onCompleted == null)
					{
						callback2 = null;
					}
					else
					{
						Delegate callback3 = Utility.CreateCallback(delegate
						{
							text2.text = EN.Lang[(EN._Type)EN.LanguageId][KEY._GDPR_Privacy_Link];
						});
						callback2 = (Action)Delegate.Combine(onCompleted, callback3);
						callback.OnCompleted = callback2;
					}
				}
				// If there is no pending language callback with OnCompleted, the label is filled
				// from the language table at once.
				bool flag4 = callback == null || callback2 == null;
				if (flag4)
				{
					text2.text = EN.Lang[(EN._Type)EN.LanguageId][KEY._GDPR_Privacy_Link];
				}
				GameObject gameObject5 = new GameObject("Arrow");
				gameObject5.transform.SetParent(gameObject4.transform, false);
				gameObject5.layer = parent.gameObject.layer;
				RectTransform rectTransform3 = gameObject5.AddComponent<RectTransform>();
				rectTransform3.localScale = Vector3.one;
				rectTransform3.anchorMin = new Vector2(0f, 0f);
				rectTransform3.anchorMax = new Vector2(1f, 0.85f);
				rectTransform3.offsetMin = Vector2.zero;
				rectTransform3.offsetMax = Vector2.zero;
				Text text3 = gameObject5.AddComponent<Text>();
				text3.font = PrivacyLink._Font;
				text3.fontSize = 20;
				text3.alignment = TextAnchor.MiddleRight;
				text3.text = " ❯";
				text3.horizontalOverflow = HorizontalWrapMode.Overflow;
				text3.resizeTextForBestFit = false;
				text3.supportRichText = false;
				// Deferred so that preferredWidth and the rect width are read after layout has
				// run.
				Utility.DelayedCall(1, delegate
				{
					bool flag5 = !text2.IsDestroyed() && text2.enabled;
					if (flag5)
					{
						// 10 is padding and 25 is room for the arrow. With preferredWidth 300 and
						// rect width 320, 335 > 320, so the font is remapped down, toward fontSize
						// - 10.
						bool flag6 = text2.preferredWidth + 10f + 25f > rectTransform.rect.width;
						if (flag6)
						{
							text2.fontSize = (int)Utility.Remap(text2.preferredWidth + 10f + 25f, rectTransform.rect.width, (float)text2.fontSize, (float)(text2.fontSize - 10));
						}
						else
						{
							bool flag7 = text2.fontSize > 20;
							if (flag7)
							{
								text2.fontSize = Mathf.Min(text2.fontSize, 20);
							}
						}
						// Narrows the text by the same 25 units kept for the arrow in the width
						// check.
						gameObject4.GetComponent<RectTransform>().sizeDelta = new Vector2(-25f, 0f);
					}
				});
				string text4 = " ";
				StringTags stringTags2 = stringTags;
				// A Separator tag starts a new string with a bullet. Otherwise the label is
				// appended, with a bullet between, when the current text is not empty.
				if (stringTags2 == StringTags.Separator)
				{
					PrivacyLink._Str = "•" + text4;
					PrivacyLink._Str += text2.text;
				}
				else
				{
					bool flag5 = PrivacyLink._Current.text.text != "";
					if (flag5)
					{
						Text text5 = PrivacyLink._Current.text;
						text5.text = text5.text + "•" + text4;
					}
					PrivacyLink._Str = PrivacyLink._Current.text.text + text2.text;
				}
				// Updated only after the tag is chosen, so the next call compares against this
				// parent.
				PrivacyLink._PreviousParent = parent;
				PrivacyLink._Current.text.text = PrivacyLink._Str;
				LayoutRebuilder.ForceRebuildLayoutImmediate(PrivacyLinksView._I._Parent.parent.GetComponent<RectTransform>());
			}
		}

		private static Font _Font;
	}
}
