/*
 * Switches a material badge icon between two sprite names, depending on whether BadgeManager says
 * that material can be used for the region and level of the BadgeMenu on the grandparent
 * transform. The GameObject's own name picks which material query runs. Start and OnEnable both
 * look up the references again and refresh, so the icon updates each time the object is shown.
 */
using UnityEngine;

public class BadgeMaterial : MonoBehaviour
{
	public string idActive;

	public string idDeactive;

	private BadgeMenu _badgeMenu;

	private tk2dSprite _sprite;

	private void Start()
	{
		// The hierarchy must put BadgeMenu on the grandparent, since UpdateBadgeMaterials reads
		// region and level from it.
		_badgeMenu = base.transform.parent.parent.GetComponent<BadgeMenu>();
		_sprite = base.transform.GetComponent<tk2dSprite>();
		UpdateBadgeMaterials();
	}

	private void OnEnable()
	{
		_badgeMenu = base.transform.parent.parent.GetComponent<BadgeMenu>();
		_sprite = base.transform.GetComponent<tk2dSprite>();
		UpdateBadgeMaterials();
	}

	/// <summary>
	/// Public, so the icon can be refreshed again without disabling and re-enabling the object.
	/// </summary>
	public void UpdateBadgeMaterials()
	{
		bool canUse = false;
		// Matches the GameObject name exactly; any other name leaves canUse false and shows
		// idDeactive.
		if (base.name == "Wood")
		{
			if (SingletonMonoBehaviour<BadgeManager>.Instance.GetMaterialBadgeCanUseWood(_badgeMenu.region, _badgeMenu.level))
			{
				canUse = true;
			}
		}
		else if (base.name == "Steel")
		{
			if (SingletonMonoBehaviour<BadgeManager>.Instance.GetMaterialBadgeCanUseSteel(_badgeMenu.region, _badgeMenu.level))
			{
				canUse = true;
			}
		}
		else if (base.name == "Concrete")
		{
			if (SingletonMonoBehaviour<BadgeManager>.Instance.GetMaterialBadgeCanUseConcrete(_badgeMenu.region, _badgeMenu.level))
			{
				canUse = true;
			}
		}
		else if (base.name == "Cable" && SingletonMonoBehaviour<BadgeManager>.Instance.GetMaterialBadgeCanUseCable(_badgeMenu.region, _badgeMenu.level))
		{
			canUse = true;
		}
		// Both outcomes set a sprite, so a locked material is shown with idDeactive rather than
		// keeping its earlier sprite.
		if (canUse)
		{
			_sprite.SetSpriteIdByName(idActive);
		}
		else
		{
			_sprite.SetSpriteIdByName(idDeactive);
		}
	}
}
