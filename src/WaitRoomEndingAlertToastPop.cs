using UnityEngine;

/// <summary>
/// The toast the wait room shows once when an ending has been reached; the prefab holds its text.
/// </summary>
public class WaitRoomEndingAlertToastPop : MonoBehaviour
{
}
