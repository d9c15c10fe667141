/*
 * Start hands its own transform to SlideInWindow. SlideOutWindow takes a transform the same way
 * and isn't called here.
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

public class PPCode : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        SlideInWindow(transform);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SlideInWindow(Transform t)
    {
    }
    public void SlideOutWindow(Transform t)
    {
    }





}
