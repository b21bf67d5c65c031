using UnityEngine;

/// <summary>
/// The loading indicator kept on GameBase; shown while the game waits on a scene, a store or a server.
/// </summary>
public class LoadingObject : MonoBehaviour
{
    public void SetLoading(bool _isLoading)
    {
        gameObject.SetActive(_isLoading);
    }
}
