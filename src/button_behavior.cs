using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class button_behavior : MonoBehaviour {

    // Use this for initialization
    void Start () 
    {
    }
    
    // Update is called once per frame
    void Update () 
    {
    }

    public static void goBackScene () 
    {
        // Index 0 is the first scene in Build Settings; open scenes unload.
        SceneManager.LoadScene (0);
    }
    
}
