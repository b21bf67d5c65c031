/*
 * Holds a CloudSaveManager reference and adds no logic of its own.
 */
using UnityEngine;

public class RCloudManager : MonoBehaviour {

    public CloudSaveManager cloudManager;

}
