/*
 * Holds a fixed table of open and close effects, a mask flag and a type for specific UI panel
 * types, looked up by the panel's type. The table is static and built once, so every caller shares
 * the same UIConfigData objects. GetUIConfig returns null for any panel type that is not listed,
 * so callers must handle a missing config.
 */
using System;
using System.Collections.Generic;

namespace CFramework
{
    public class UIConfig{
        /// <summary>
        /// All thirteen entries use the same two open effects and the same two close effects. Each
        /// has the mask set to false and a type equal to its key. A new panel needs its own entry
        /// here to get a config at all.
        /// </summary>
        static Dictionary<Type, UIConfigData> m_uiConfigDict = new Dictionary<Type, UIConfigData>(){
            {typeof(ConfigPanel), new UIConfigData(
                new List<eUIEffect>(){eUIEffect.TweenVerticalIn, eUIEffect.TweenScaleIn},
                new List<eUIEffect>(){eUIEffect.TweenVecticalOut,eUIEffect.TweenScaleOut},
                false,typeof(ConfigPanel))
            },
            {typeof(DiamondUpgradePanel), new UIConfigData(
                new List<eUIEffect>(){eUIEffect.TweenVerticalIn, eUIEffect.TweenScaleIn},
                new List<eUIEffect>(){eUIEffect.TweenVecticalOut,eUIEffect.TweenScaleOut},
                false,typeof(DiamondUpgradePanel))
            },
            {typeof(DoubleRewardPanel), new UIConfigData(
                new List<eUIEffect>(){eUIEffect.TweenVerticalIn, eUIEffect.TweenScaleIn},
                new List<eUIEffect>(){eUIEffect.TweenVecticalOut,eUIEffect.TweenScaleOut},
                false,typeof(DoubleRewardPanel))
            },{typeof(OfflineRewardPanel), new UIConfigData(
                new List<eUIEffect>(){eUIEffect.TweenVerticalIn, eUIEffect.TweenScaleIn},
                new List<eUIEffect>(){eUIEffect.TweenVecticalOut,eUIEffect.TweenScaleOut},
                false,typeof(OfflineRewardPanel))
            },
            {typeof(RateusPanel), new UIConfigData(
                new List<eUIEffect>(){eUIEffect.TweenVerticalIn, eUIEffect.TweenScaleIn},
                new List<eUIEffect>(){eUIEffect.TweenVecticalOut,eUIEffect.TweenScaleOut},
                false,typeof(RateusPanel))
            },
            {typeof(RewardVideoGiftPanel), new UIConfigData(
                new List<eUIEffect>(){eUIEffect.TweenVerticalIn, eUIEffect.TweenScaleIn},
                new List<eUIEffect>(){eUIEffect.TweenVecticalOut,eUIEffect.TweenScaleOut},
                false,typeof(RewardVideoGiftPanel))
            },
            {typeof(ShopInfoPanel), new UIConfigData(
                new List<eUIEffect>(){eUIEffect.TweenVerticalIn, eUIEffect.TweenScaleIn},
                new List<eUIEffect>(){eUIEffect.TweenVecticalOut,eUIEffect.TweenScaleOut},
                false,typeof(ShopInfoPanel))
            },
            {typeof(ShopUnlockPanel), new UIConfigData(
                new List<eUIEffect>(){eUIEffect.TweenVerticalIn,eUIEffect.TweenScaleIn},
                new List<eUIEffect>(){eUIEffect.TweenVecticalOut,eUIEffect.TweenScaleOut},
                false,typeof(ShopUnlockPanel))
            },
            {typeof(SignupPanel), new UIConfigData(
                new List<eUIEffect>(){eUIEffect.TweenVerticalIn,eUIEffect.TweenScaleIn},
                new List<eUIEffect>(){eUIEffect.TweenVecticalOut,eUIEffect.TweenScaleOut},
                false,typeof(SignupPanel))
            },
            {typeof(TownInfoPanel), new UIConfigData(
                new List<eUIEffect>(){eUIEffect.TweenVerticalIn,eUIEffect.TweenScaleIn},
                new List<eUIEffect>(){eUIEffect.TweenVecticalOut,eUIEffect.TweenScaleOut},
                false,typeof(TownInfoPanel))
            },
            {typeof(TownUnlockPanel), new UIConfigData(
                new List<eUIEffect>(){eUIEffect.TweenVerticalIn,eUIEffect.TweenScaleIn},
                new List<eUIEffect>(){eUIEffect.TweenVecticalOut,eUIEffect.TweenScaleOut},
                false,typeof(TownUnlockPanel))
            },
            {typeof(SingleShopUnlockPanel), new UIConfigData(
                new List<eUIEffect>(){eUIEffect.TweenVerticalIn,eUIEffect.TweenScaleIn},
                new List<eUIEffect>(){eUIEffect.TweenVecticalOut,eUIEffect.TweenScaleOut},
                false,typeof(SingleShopUnlockPanel))
            },
            {typeof(QuestPanel), new UIConfigData(
                new List<eUIEffect>(){eUIEffect.TweenVerticalIn, eUIEffect.TweenScaleIn},
                new List<eUIEffect>(){eUIEffect.TweenVecticalOut,eUIEffect.TweenScaleOut},
                false,typeof(QuestPanel))
            },
        };



        /// <summary>
        /// The result is the shared instance, so changing its lists changes the config for every
        /// later caller.
        /// </summary>
        public static UIConfigData GetUIConfig<T>() where T : UIObject {
            // The check avoids a KeyNotFoundException for unlisted panels.
            if (m_uiConfigDict.ContainsKey(typeof(T))) {
                return m_uiConfigDict[typeof(T)];
            }
            return null;
        }
    }


    /// <summary>
    /// One panel's config: the effects it plays when opened and closed, a mask flag, and the panel
    /// type it belongs to.
    /// </summary>
    public class UIConfigData {
        public List<eUIEffect> m_inEffects = new List<eUIEffect>();

        public List<eUIEffect> m_outEffects = new List<eUIEffect>();

        /// <summary>
        /// This is false for every entry in the table above.
        /// </summary>
        public bool m_mask = false;

        public Type m_type;

        public UIConfigData(List<eUIEffect> inEff, List<eUIEffect> outEff, bool mask, Type type) {
            // AddRange copies the given effects into this object's own lists, so later changes to
            // the caller's lists do not reach this config.
            this.m_inEffects.AddRange(inEff);
            this.m_outEffects.AddRange(outEff);
            this.m_mask = mask;
            this.m_type = type;
        }
    }
}
