/*
 * Acts as a trigger on an island that shows an avatar when the captain's boat arrives empty and a
 * character waits there. The avatar is chosen by the island's name, and its disk shows a static
 * material for that character. It is hidden again when the boat leaves, and every frame while
 * MainGameLogic's fire flag is set.
 */
using System;
using UnityEngine;

[Serializable]
public class ShowCharacterAvatar : MonoBehaviour
{
	/// <summary>
	/// Static, so every island's instance shares one avatar slot and the most recent
	/// setCharacterAvatar call wins.
	/// </summary>
	public static GameObject characterAvatar;

	private GameObject captainPato;

	private MainGameLogic scriptMainGameLogic;

	public virtual void Start()
	{
		captainPato = GameObject.FindWithTag("Pato");
		scriptMainGameLogic = (MainGameLogic)GameObject.Find("MainGameScripts").GetComponent("MainGameLogic");
	}

	public virtual void Update()
	{
		if (MainGameLogic.thereIsFire && characterAvatar != null)
		{
			characterAvatar.SetActive(false);
		}
	}

	/// <summary>
	/// Returns the first object with the tag in the Pato hierarchy, Pato included, or null; a
	/// "character" hit there means the boat is carrying someone.
	/// </summary>
	public virtual GameObject getChildrenPato(string tag)
	{
		Component[] transforms = captainPato.transform.GetComponentsInChildren(typeof(Transform));
		for (int i = 0; i < transforms.Length; i++)
		{
			if (transforms[i].tag == tag)
			{
				return transforms[i].gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Picks the avatar from MainGameLogic by this island's name, shows it with its Cylinder
	/// renderer on, and sets its disk material from the character's name.
	/// </summary>
	public virtual void setCharacterAvatar(GameObject character)
	{
		// The island is chosen by the exact name of the trigger's parent.
		string islandName = transform.parent.gameObject.name;
		if (islandName == "VOLCANO 1")
		{
			characterAvatar = MainGameLogic.characterAvatarVolcano1;
		}
		else if (islandName == "SKULL")
		{
			characterAvatar = MainGameLogic.characterAvatarSkull;
		}
		else if (islandName == "OCTOPUS")
		{
			characterAvatar = MainGameLogic.characterAvatarOctopus;
		}
		else if (islandName == "ICELAND")
		{
			characterAvatar = MainGameLogic.characterAvatarIceland;
		}
		else if (islandName == "ISLA CARRIBE group")
		{
			characterAvatar = MainGameLogic.characterAvatarCaribe;
		}
		// An island name that matches no branch leaves characterAvatar as it was before this call.
		characterAvatar.SetActive(true);
		Transform disk = characterAvatar.transform.Find("disk");
		characterAvatar.transform.Find("Cylinder").renderer.enabled = true;
		string characterName = character.name;
		// Any character name other than BEAR, BUNNY or LION keeps the disk's current material.
		if (characterName == "BEAR")
		{
			disk.renderer.material = MainGameLogic.materialBearStatic;
		}
		else if (characterName == "BUNNY")
		{
			disk.renderer.material = MainGameLogic.materialBunnyStatic;
		}
		else if (characterName == "LION")
		{
			disk.renderer.material = MainGameLogic.materialLionStatic;
		}
	}

	/// <summary>
	/// Searches this trigger's parent hierarchy, the parent included, for the first object with the
	/// tag.
	/// </summary>
	public virtual GameObject getChildren(string tag)
	{
		Component[] transforms = transform.parent.GetComponentsInChildren(typeof(Transform));
		for (int i = 0; i < transforms.Length; i++)
		{
			if (transforms[i].tag == tag)
			{
				return transforms[i].gameObject;
			}
		}
		return null;
	}

	public virtual void OnTriggerEnter(Collider collider)
	{
		// The avatar is shown only when all of these hold: the boat enters, there is no fire, this
		// island has a character, and the boat carries none.
		if (collider.transform.parent != null && collider.transform.parent.gameObject.tag == "CaptainBoat" && !MainGameLogic.thereIsFire && getChildren("character") != null && getChildrenPato("character") == null)
		{
			setCharacterAvatar(getChildren("character"));
		}
	}

	public virtual void OnTriggerExit(Collider collider)
	{
		// characterAvatar is still null when the boat has only entered islands while carrying someone.
		if (collider.transform.parent != null && collider.transform.parent.gameObject.tag == "CaptainBoat" && !MainGameLogic.thereIsFire && getChildren("character") != null && characterAvatar != null)
		{
			characterAvatar.SetActive(false);
		}
	}

	public virtual void Main()
	{
	}
}
