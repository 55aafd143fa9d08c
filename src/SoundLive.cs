using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundLive : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Keeps this object and its sound alive when scenes change.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
