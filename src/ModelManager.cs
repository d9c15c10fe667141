/*
 * Holds Transform prefab references, assigned in the inspector, for 22 models, each with a
 * model_bottom_ twin of the same suffix. Being a PersistentSingleton, the first instance to wake
 * survives scene loads and later copies are destroyed, so only the first object's references reach
 * callers through Instance. If Instance has to create the object because none exists in the scene,
 * every field is null.
 */
using UnityEngine;

/// <summary>
/// The character model prefabs CharacterModelController copies: each career, enemy and boss, and
/// its bottom_ form.
/// </summary>
public class ModelManager : PersistentSingleton<ModelManager>
{
	public Transform model_angel;
	public Transform model_archer;
	/// <summary>
	/// The bottom_ fields are grouped here rather than beside their twins; a new model needs both
	/// fields set.
	/// </summary>
	public Transform model_bottom_angel;
	public Transform model_bottom_archer;
	public Transform model_bottom_elf;
	public Transform model_bottom_enemy_1;
	public Transform model_bottom_enemy_2;
	public Transform model_bottom_enemy_3;
	public Transform model_bottom_enemy_boss_1;
	public Transform model_bottom_enemy_boss_2;
	public Transform model_bottom_final_boss_1;
	public Transform model_bottom_final_boss_2;
	public Transform model_bottom_final_boss_3;
	public Transform model_bottom_mage;
	public Transform model_bottom_paladin;
	public Transform model_bottom_preist;
	public Transform model_bottom_rare_kight1;
	public Transform model_bottom_rare_kight2;
	public Transform model_bottom_rare_kight3;
	public Transform model_bottom_rare_kight4;
	public Transform model_bottom_rare_kight5;
	public Transform model_bottom_soldier;
	public Transform model_bottom_thief;
	public Transform model_bottom_tramp;
	/// <summary>
	/// A field left unassigned stays null until something reads it.
	/// </summary>
	public Transform model_elf;
	public Transform model_enemy_1;
	public Transform model_enemy_2;
	public Transform model_enemy_3;
	public Transform model_enemy_boss_1;
	public Transform model_enemy_boss_2;
	public Transform model_final_boss_1;
	public Transform model_final_boss_2;
	public Transform model_final_boss_3;
	public Transform model_mage;
	public Transform model_paladin;
	public Transform model_preist;
	public Transform model_rare_kight1;
	public Transform model_rare_kight2;
	public Transform model_rare_kight3;
	public Transform model_rare_kight4;
	public Transform model_rare_kight5;
	public Transform model_soldier;
	public Transform model_thief;
	public Transform model_tramp;
}
