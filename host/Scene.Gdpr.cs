// The start, GDPR part: the consent prompt prefab (panels, two prompts, the two consent toggles, texts, the privacy
// links view, the fix-it banner; blank placeholders where the game has art) and the GDPRSettings asset that
// Resources.Load finds. The prompt is made from the prefab when it is first shown: press its handlers on
// "BribeNor(Clone)" (Awesome, ShowPrompt 1, Accept true).
using System.Collections.Generic;
using System.Reflection;
using LionStudios.GDPR;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scene
    {
        /// <summary>
        /// The two privacy links placed in the settings, in this order.
        /// </summary>
        public const string PrivacyPolicyUrl = "https://privacy.example/privacy_policy/index.html";
        public const string PartnersPrivacyUrl = "https://partners.example/privacy";

        static partial void GdprPrefabs()
        {
            // A fresh process: no settings asset loaded yet.
            typeof(GDPRSettings).GetField("_Settings", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);

            // The prompt's root carries the consent controller, its styling view and its language
            // list.
            var root = Ui("BribeNor", null, typeof(BribeNor), typeof(GDPRView), typeof(GDPRLocalization));
            var panels = Ui("Panels", root.transform);
            var background = Ui("Background", panels.transform, typeof(Image)).GetComponent<Image>();
            var border = Ui("Border", panels.transform, typeof(Image)).GetComponent<Image>();

            var welcome = Ui("Welcome", panels.transform);
            // The welcome title starts empty, unlike the other texts.
            var title = GdprText("Title", welcome.transform, 40, "");
            var body = GdprText("Body", welcome.transform, 24, "We use your data to show ads and measure the game.");
            Ui("Awesome", welcome.transform, typeof(Button));
            Ui("Manage", welcome.transform, typeof(Button));

            // The consents screen carries both a vertical and a horizontal layout group, and its
            // control gets both.
            var manage = Ui("Consents", panels.transform, typeof(GDPRScreenTwoControl), typeof(VerticalLayoutGroup), typeof(HorizontalLayoutGroup));
            Set(manage.GetComponent<GDPRScreenTwoControl>(), "_vertical", manage.GetComponent<VerticalLayoutGroup>());
            Set(manage.GetComponent<GDPRScreenTwoControl>(), "_horizontal", manage.GetComponent<HorizontalLayoutGroup>());
            var manageTitle = GdprText("ConsentsTitle", manage.transform, 40, "Your choices");
            var analyticsText = GdprText("AnalyticsText", manage.transform, 24, "Analytics");
            var analyticsToggle = GdprToggle("AnalyticsToggle", manage.transform);
            var adsText = GdprText("AdsText", manage.transform, 24, "Personalised ads");
            var adsToggle = GdprToggle("AdsToggle", manage.transform);
            Ui("Accept", manage.transform, typeof(Button));

            var links = Ui("PrivacyLinks", panels.transform, typeof(PrivacyLinksView));
            var linksText = GdprText("PrivacyLinksText", links.transform, 20, "");
            var linksContent = Ui("PrivacyLinksContent", links.transform, typeof(VerticalLayoutGroup));
            // Links are laid out under their own content object, next to a text that the view is
            // given.
            Set(links.GetComponent<PrivacyLinksView>(), "_Parent", linksContent.transform);
            Set(links.GetComponent<PrivacyLinksView>(), "text", linksText);
            // Panels and banner start hidden and are shown by the controller.
            panels.SetActive(false);

            var banner = Ui("FixItBanner", root.transform, typeof(Image));
            GdprText("FixItText", banner.transform, 20, "Review your privacy choices");
            banner.SetActive(false);

            var gdpr = root.GetComponent<BribeNor>();
            // Prompt 0 is the welcome screen and prompt 1 the consents screen.
            Set(gdpr, "_Prompts", new[] { welcome, manage });
            Set(gdpr, "_AnalyticsConsentToggle", analyticsToggle);
            Set(gdpr, "_AdConsentToggle", adsToggle);
            Set(gdpr, "_Panels", panels);
            Set(gdpr, "_FixItBanner", banner);
            var view = root.GetComponent<GDPRView>();
            // Styling lists: background, border, titles and body texts are recoloured by the view;
            // the secondary list is empty.
            Set(view, "backgroundImageList", new List<Image> { background });
            Set(view, "secondaryImageList", new List<Image>());
            Set(view, "borderImageList", new List<Image> { border });
            Set(view, "titleTextList", new List<Text> { title, manageTitle });
            Set(view, "textList", new List<Text> { body, analyticsText, adsText, linksText });
            // Offers English and Korean.
            root.GetComponent<GDPRLocalization>().availableLanguages = new List<SystemLanguage> { SystemLanguage.English, SystemLanguage.Korean };

            var settings = ScriptableObject.CreateInstance<GDPRSettings>();
            settings.appName = "App Name";
            settings.fixItBannerHeight = 120f;
            // The settings point at the controller on the prefab root, and the prompt is made from
            // it.
            settings.gdprPrefab = gdpr;
            settings.font = new Font { name = "Arial" };
            settings.fontScale = 1f;
            settings.titleFontColor = new Color(0f, 0f, 0f, 1f);
            settings.baseFontColor = Color.grey;
            settings.secondaryColor = new Color(0.2f, 0.5f, 1f, 1f);
            settings.showBorders = true;
            settings.backgroundColor = Color.white;
            settings.privacyLinks = new List<string> { PrivacyPolicyUrl, PartnersPrivacyUrl };
            // Registered under "GDPRSettings", the path Resources.Load uses.
            UnityHost.RegisterResource("GDPRSettings", settings);
        }

        static Text GdprText(string name, Transform parent, int size, string text)
        {
            // A UI child with a Text of the given size and content.
            var t = Ui(name, parent, typeof(Text)).GetComponent<Text>();
            t.fontSize = size;
            t.text = text;
            return t;
        }

        static LionStudios.GDPR.Toggle GdprToggle(string name, Transform parent)
        {
            // A consent toggle with "On" and "Off" image children assigned as its two states.
            var toggle = Ui(name, parent, typeof(LionStudios.GDPR.Toggle)).GetComponent<LionStudios.GDPR.Toggle>();
            toggle.on = Ui("On", toggle.transform, typeof(Image));
            toggle.off = Ui("Off", toggle.transform, typeof(Image));
            return toggle;
        }
    }
}
