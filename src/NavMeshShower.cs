/*
 * Enables or disables the Renderer on each GameObject that UnityExtension.IterateGameObject visits
 * from this one, skipping objects that have no Renderer.
 */
using UnityEngine;

/// <summary>
/// 显示NavMesh用的，碰撞测试用下
/// </summary>
public class NavMeshShower : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

    public void ShowRenderer()
    {
        UnityExtension.IterateGameObject(this.gameObject, (go) =>
        {
            if (go.GetComponent<Renderer>() != null)
                go.GetComponent<Renderer>().enabled = true;
        });
    }

    public void HideRenderer()
    {
        UnityExtension.IterateGameObject(this.gameObject, (go) =>
        {
            if (go.GetComponent<Renderer>() != null)
                go.GetComponent<Renderer>().enabled = false;
        });
    }

}
