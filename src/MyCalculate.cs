/*
 * Logs tables of multiples when it starts: for each of eight base values, it prints the base times
 * a fixed row of factors, followed by a separator.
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

public class MyCalculate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        cal(1);
        cal(2);
        cal(3);
        cal(4);
        cal(5);
        cal(7);
        cal(8);
        cal(10);

    }
    /// <summary>
    /// isBoss defaults to true, so Start prints only the boss row. For example, x = 2 gives 2, 5,
    /// 10, 14, 20, 26, 30, 40, 50, 66.
    /// </summary>
    public void cal(int x,bool isBoss=true)
    {
        if (!isBoss)
        {
            Debug.Log(x + "," + (1.5f * x) + "," + (2f * x) + "," + (3 * x) + "," + (4f * x) + "," + (5 * x) + "," + (6.5f * x) + "," + (7f * x) + "," + (8.5f * x) + "," + (10 * x));
        }
        else
        {
            Debug.Log("Boss" + x + ":");
            Debug.Log(x + "," + (2.5f * x) + "," + (5f * x) + "," + (7 * x) + "," + (10f * x) + "," + (13 * x) + "," + (15f * x) + "," + (20f * x) + "," + (25f * x) + "," + (33 * x));
        }
        Debug.Log("===================");
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
