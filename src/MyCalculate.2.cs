/*
 * Logs tables of scaled values at Start for a fixed list of multipliers, always using the boss
 * table because isBoss defaults to true.
 */
using UnityEngine;

public class MyCalculate : MonoBehaviour
{

	// Use this for initialization
	void Start () {
        cal(1);
        cal(2);
        cal(3);
        cal(4);
        cal(5);
        cal(7);
        cal(8);
        cal(10);
    }
	
    public void cal(int x,bool isBoss = true) {
        if (isBoss == false)
        {
            Debug.Log(x + "," + 1.5f * x + "," + 2f * x + "," + 3 * x + "," + 4f * x + "," + 5 * x + "," + 6.5f * x + "," + 7f * x + "," + 8.5f * x + "," + 10 * x);
        }
        else {
            Debug.Log("Boss" + x + ":");
            // Each entry is a fixed factor times x; for x = 2 this logs
            // 2,5,10,14,20,26,30,40,50,66.
            Debug.Log(x + "," + 2.5f * x + "," + 5f * x + "," + 7 * x + "," + 10f * x + "," + 13 * x + "," + 15f * x + "," + 20f * x + "," + 25f * x + "," + 33 * x);
        }
        Debug.Log("===================");
    }
}
