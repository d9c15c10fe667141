/*
 * Final boss model that only scales its transform from the given scale; it binds no slots and
 * swaps no sprites.
 */
using UnityEngine;

public class CMFinalBoss : CharacterModel
{
	public CMFinalBoss () {}
	
	public override void setupSlot()
	{
		if (_armatureComp != null)
		{

		}
	}

	public override void initCharacterModel (int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale)
	{
		transform.localScale = new Vector3 (scale * scaleRatio, scale * scaleRatio, 1);
		changeRandomSuit ();
	}
	
	public override void changeRandomSuit()
	{

	}
}
