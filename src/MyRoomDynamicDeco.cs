using UnityEngine;

public class MyRoomDynamicDeco : MonoBehaviour
{
}
