/*
 * As a component it defines Start and Update, both with empty bodies.
 */
using UnityEngine;

public class changeColor4 : MonoBehaviour
{

    private void Start() {
        
    }

    private void Update() {
        
    }
}
