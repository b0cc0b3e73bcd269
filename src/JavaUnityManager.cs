/*
 * Bridges to an Android Java helper to fetch the Google Play install referrer and hands the reply
 * to a one-shot callback. Init renames the GameObject to NAME. GetInstallRef then passes that name
 * and the OnReceiveInstallRef method name to the Java side for the reply.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class JavaUnityManager : MonoSingleton<JavaUnityManager>, IMgr {

    public const string JAVA_CLASS = "gametools.com.jutool.JUTool";
    public const string NAME = "JavaUnityReceiver";

    //获取GP推荐码
    public const string GET_INSTALL_REF = "getInstallReferrer";

    private Action<string> onGetInstallRefCb;
    
    private AndroidJavaObject javaClass;

    public void Init() {
        name = NAME;
    }

    public bool IsInited() {
        return inst != null;
    }

    public bool CanSkip() {
        return false;
    }

    /// <summary>
    /// 获得GP计划码
    /// </summary>
    public void GetInstallRef(Action<string> cb) {
        onGetInstallRefCb = cb;

        AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        

        // Each request releases the previous Java helper before creating a new one.
        javaClass?.Dispose();
        javaClass = new AndroidJavaObject(JAVA_CLASS);

        //设置java层的unity Receiver名称
        javaClass.Call("SetUnityObject", new object[] {gameObject.name});

        javaClass.Call(GET_INSTALL_REF, new object[] { currentActivity, "OnReceiveInstallRef" });
        currentActivity.Dispose();
        unityPlayerClass.Dispose();
    }

    /// <summary>
    /// 收到Java传出来的信息
    /// </summary>
    /// <param name="res">Json.</param>
    public void OnReceiveInstallRef(string res) {
        if (onGetInstallRefCb != null) {
            onGetInstallRefCb(res);
            // The callback is cleared after one delivery, so later replies are ignored until
            // GetInstallRef sets a new one.
            onGetInstallRefCb = null;
        }
    }



    public void Dispose() {
        Destroy(this.gameObject);
    }
}
