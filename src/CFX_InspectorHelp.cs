using UnityEngine;

/// <summary>
/// Helper component that makes inspector information appear on specific script or GameObjects.
/// </summary>
public class CFX_InspectorHelp : MonoBehaviour
{
    public bool Locked;

    public string Title;
    public string HelpText;

    public int MsgType = 0;

    [ContextMenu("Unlock editing")]
    void Unlock()
    {
        Locked = false;
    }
}
