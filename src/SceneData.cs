using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif

/// <summary>
/// 场景数据
/// </summary>
public class SceneData 
{
    /// <summary>
    /// sceneNames[0]为进入本场景所要加载的场景名
    /// </summary>
    public List<string> sceneNames = new List<string>();
    /// <summary>
    /// 进入本场景需要提前实例化的物体
    /// </summary>
    public List<string> requirePrefabs = new List<string>();
    /// <summary>
    /// 进入本场景需要提前加载的音频
    /// </summary>
    public List<string> requireAudios = new List<string>();
    /// <summary>
    /// 进入本场景需要提前加载的UI
    /// </summary>
    public List<string> requireUIs = new List<string>();
   
}
