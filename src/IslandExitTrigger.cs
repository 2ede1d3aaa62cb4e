/*
 * When the captain's boat leaves this trigger, finds the tagged character and characterBag
 * descendants and moves both back to fixed local positions. It then restarts their animations and
 * puts a random plant texture on the bag. setRandomTextureBag relies on characterBag having been
 * assigned by the exit handler first.
 */
using System;
using UnityEngine;
[Serializable]
public class IslandExitTrigger : MonoBehaviour
{
	private GameObject character;
	private GameObject characterBag;
	public IslandExitTrigger()
	{
	}
	/// <summary>
	/// Returns the first Transform in this hierarchy, itself included, whose tag matches exactly,
	/// or null when none does.
	/// </summary>
	public virtual GameObject getChildren(string tag)
	{
		Component[] componentsInChildren = this.transform.GetComponentsInChildren(typeof(Transform));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Transform child = (Transform)componentsInChildren[i];
			if (child.tag == tag)
			{
				return child.gameObject;
			}
		}
		return null;
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
	public virtual void setRandomTextureBag()
	{
		Texture2D texture2D = null;
		// Picks one of four plant folders, then an index within that folder's count. Type 2, for
		// example, draws 1 to 3 because the upper bound is exclusive, and type 4 has only index 1.
		int plantType = UnityEngine.Random.Range(1, 5);
		int index;
		if (plantType == 1)
		{
			index = UnityEngine.Random.Range(1, 5);
			texture2D = Resources.Load("plants/bag_plants/plant1/bag_plant_1_" + index, typeof(Texture2D)) as Texture2D;
		}
		else if (plantType == 2)
		{
			index = UnityEngine.Random.Range(1, 4);
			texture2D = Resources.Load("plants/bag_plants/plant2/bag_plant_2_" + index, typeof(Texture2D)) as Texture2D;
		}
		else if (plantType == 3)
		{
			index = UnityEngine.Random.Range(1, 3);
			texture2D = Resources.Load("plants/bag_plants/plant3/bag_plant_3_" + index, typeof(Texture2D)) as Texture2D;
		}
		else if (plantType == 4)
		{
			index = 1;
			texture2D = Resources.Load("plants/bag_plants/plant4/bag_plant_4_" + index, typeof(Texture2D)) as Texture2D;
		}
		Transform bag = this.characterBag.transform.Find("Bag null.1/Bag_strawberry");
		bag.renderer.material.mainTexture = texture2D;
	}
	public virtual void OnTriggerExit(Collider collider)
	{
		if (collider != null && collider.transform.parent != null && collider.transform.parent.gameObject.tag == "CaptainBoat")
		{
			this.character = this.getChildren("character");
			this.characterBag = this.getChildren("characterBag");
			if (this.character != null)
			{
				// Hard-coded local coordinates put the character and its bag back at their
				// starting spot before the start animations play.
				this.character.transform.localPosition = new Vector3(-9.298313f, -1.227106f, 56.00488f);
				this.character.animation.Play("standing START");
				this.characterBag.transform.localPosition = new Vector3(-9f, -1.345346f, 56.05f);
				this.characterBag.transform.localRotation = Quaternion.Euler(0f, 0.3200378f, 0f);
				this.characterBag.animation.Play("null_move");
				this.setRandomTextureBag();
			}
		}
	}
	public virtual void Main()
	{
	}
}
