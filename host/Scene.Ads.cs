// The start, ads part: the ads (AppLovinManager), billing (InAppManager) and analytics (Highscore.Analytics) objects
// under the managers, and the services' switches as a fresh start has them (ads ready, the store unpaid).
using System.Reflection;
using com.adjust.sdk.purchase;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityInApp;

namespace Host
{
    public static partial class Scene
    {
        static partial void AdsPrefabs()
        {
            // A fresh process: the services answer as at install, and the store is not yet initialized.
            MaxSdk.AdsReady = true;
            StandardPurchasingModule.TestPays = false;
            AdjustPurchase.TestVerificationState = ADJPVerificationState.ADJPVerificationStatePassed;
            InAppManager.IsInitializePurchasing = false;
            foreach (var name in new[] { "m_StoreController", "m_StoreExtensionProvider" })
                typeof(InAppManager).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            // The Lion SDK forgets the delegates of the last run's (destroyed) Analytics, and Facebook starts again.
            LionStudios.LionAnalytics.ResetForNewRun();
        }

        static partial void AdsObjects()
        {
            var parent = Managers != null ? Managers.transform : null;
            Obj("AppLovinManager", parent, typeof(AppLovinManager));
            Obj("InAppManager", parent, typeof(InAppManager));
            Obj("Analytics", parent, typeof(Highscore.Analytics));
        }
    }
}
