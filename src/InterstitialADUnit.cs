/*
 * Ties one interstitial unit id to a handler. Preload requests a load only when the handler
 * reports the ad is not ready, and Show displays only a ready ad. A successful show event for this
 * id preloads the next ad at once.
 */
using UnityEngine;

public class InterstitialADUnit : ADUnit
{
    public InterstitialADUnit(BaseADHandler hdr, string id):base(hdr,id)
    {}

    public override void Dispose()
    {
        base.Dispose();

    }

    protected override void OnShow(string id,bool flag)
    {
        if(id.Equals(unitId))
        {
            if(flag)
            {
                base.OnShow(id,flag);
                Preload();
            }
        }
    }

    public override void Preload()
    {
        if (!handler.IsInterstitialADReady(this.unitId))
        {
            handler.PreLoadInterstitialAD(unitId);
            base.Preload();
        }
    }

    public override bool IsReady()
    {
        return handler.IsInterstitialADReady(this.unitId);
    }


    public void Show()
    {
        if (handler.IsInterstitialADReady(this.unitId))
        {
            handler.ShowInterstitialAD(this.unitId);
        }
    }
}
