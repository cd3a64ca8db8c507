/*
 * Lets other code draw editor gizmos for this object by assigning DrawGizmos, which Unity's
 * OnDrawGizmos callback invokes when it is set.
 */
using UnityEngine;
using System;
using LitJson;

public class SceneEditorObject : MonoBehaviour
{
    /// <summary>
    /// GIZMO编辑器专用的绘制方法预留下来
    /// </summary>
    public Action DrawGizmos;
    void OnDrawGizmos()
    {
        if (DrawGizmos != null)
        {
            DrawGizmos();
        }
    }
}
