/// <summary>
/// One ad unit of an ad handler: it hears the handler's load and show reports for its id.
/// </summary>
public class ADUnit {
    public BaseADHandler handler;
    public string unitId;

    public ADUnit(BaseADHandler hdr, string id) {
        handler = hdr;
        unitId = id;
        handler.ads.Add(this);
        handler.AddLoadedCb(OnLoaded);
        handler.AddShownCb(OnShow);
    }

    public virtual void Preload() {
    }

    public virtual bool IsReady() {
        return false;
    }

    protected virtual void OnLoaded(string id, bool flag) {
    }

    protected virtual void OnShow(string id, bool flag) {
    }

    public virtual void Dispose() {
        handler.ads.Remove(this);
        handler.RemoveLoadedCb(OnLoaded);
        handler.RemoveShownCb(OnShow);
    }
}
