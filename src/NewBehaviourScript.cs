/*
 * An empty MonoBehaviour: it imports many namespaces, but Start and Update hold no code.
 */
using LeanCloud;
using LeanCloud.Utilities;
using System.Numerics;
using DG.Tweening;
using WelviZo.ReeeStore;
using WelviZo.SDK.IAP;
using I2.Loc;
using RDG;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NewBehaviourScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
