/*
 * Declares a MonoBehaviour whose Start and Update methods are both empty.
 */
using DG.Tweening;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class SDEquipBuySell : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
