/*
 * Static access to the scene's GameManager, usable once this component's Start has run.
 */
using UnityEngine;

public class GameSceneObjects : MonoBehaviour
{
    private static GameSceneObjects _instance;

    public GameManager _GameManager;

    void Start()
    {
        _instance = this;
    }

    public static GameManager GameManager
    {
        get { return _instance._GameManager; }
    }
}
